/*
 * Serializable data holder for one antenna, which does no calculation itself: plain fields and
 * accessors hold its name, comment, flags, geometry and eleven frequency slots, each slot paired
 * with a resistance and a reactance. The constructor fills every value with a default. It also
 * builds three separate catalogues, of tuners, baluns and feed lines, with three integer fields
 * beside them that are read and written as plain numbers. The only logic beyond storing values is
 * in the Ra and Xa getters, which round what they return to two decimals.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;

namespace DipolCalculator
{
    /// <summary>
    /// Holds one antenna with its per-band frequencies and R/X values, plus the tuner, balun and
    /// feed-line catalogues it is assessed with.
    /// </summary>
    [Serializable()]
    public class CAntenne
    {
        /// <summary>
        /// The constructor sets the name to a default, but never assigns _comment, so Comment reads
        /// null until something sets it.
        /// </summary>
        string _name, _comment;

        /// <summary>
        /// The constructor sets both flags to true through their properties.
        /// </summary>
        bool _ideal, _bvorn;

        /// <summary>
        /// Starts as an empty string from the constructor, not null.
        /// </summary>
        string _btyp;

        /// <summary>
        /// F1 to F11 pair by number with Ra1/Xa1 to Ra11/Xa11.
        /// </summary>
        double _length, _d, _ocf, _f1, _f2, _f3, _f4, _f5, _f6, _f7, _f8, _f9, _f10, _f11;

        /// <summary>
        /// These fields store resistances unrounded; the constructor writes 50 into each of the
        /// eleven through its property.
        /// </summary>
        private double _ra1;
        /// <summary>
        /// Reactance fields are never written by the constructor, so all eleven start at 0.
        /// </summary>
        private double _xa1;
        private double _ra2;
        private double _xa2;
        private double _ra3;
        private double _xa3;
        private double _ra4;
        private double _xa4;
        private double _ra5;
        private double _xa5;
        private double _ra6;
        private double _xa6;
        private double _ra7;
        private double _xa7;
        private double _ra8;
        private double _xa8;
        private double _ra9;
        private double _xa9;
        private double _ra10;
        private double _xa10;
        private double _ra11;
        private double _xa11;
        public String Name
        {
            get
            { return _name; }
            set
            { _name = value; }
        }
        public Boolean ideal
        {
            get
            { return _ideal; }
            set
            { _ideal = value; }
        }
        public Boolean Bvorn
        {
            get
            { return _bvorn; }
            set
            { _bvorn = value; }
        }
        public String Btyp
        {
            get
            { return _btyp; }
            set
            { _btyp = value; }
        }
        /// <summary>
        /// Starts at 0.0, while d starts at 2.00 and ocf at 50.0.
        /// </summary>
        public double Length
        {
            get
            { return _length; }
            set
            { _length = value; }
        }
        public double d
        {
            get
            { return _d; }
            set
            { _d = value; }
        }
        public double ocf
        {
            get
            { return _ocf; }
            set
            { _ocf = value; }
        }
        /// <summary>
        /// Unlike Ra1 and Xa1, the frequency getters return the stored value without rounding.
        /// </summary>
        public double F1
        {
            get
            { return _f1; }
            set
            { _f1 = value; }
        }
        /// <summary>
        /// Reads round to two decimals but the field keeps the full value, so reading a value and
        /// writing it back drops digits.
        /// </summary>
        public double Ra1
        {
            get
            { return Math.Round(_ra1, 2); }
            set
            { _ra1 = value; }
        }
        /// <summary>
        /// Rounds on read like Ra1: a stored 12.3456 reads back as 12.35, and a stored -3.456 as
        /// -3.46.
        /// </summary>
        public double Xa1
        {
            get
            { return Math.Round(_xa1, 2); }
            set
            { _xa1 = value; }
        }
        /// <summary>
        /// F2 to F11 are plain accessors, each matching F1 for its own field.
        /// </summary>
        public double F2
        {
            get
            { return _f2; }
            set
            { _f2 = value; }
        }
        public double Ra2
        {
            get
            { return Math.Round(_ra2, 2); }
            set
            { _ra2 = value; }
        }
        public double Xa2
        {
            get
            { return Math.Round(_xa2, 2); }
            set
            { _xa2 = value; }
        }
        public double F3
        {
            get
            { return _f3; }
            set
            { _f3 = value; }
        }
        public double Ra3
        {
            get
            { return Math.Round(_ra3, 2); }
            set
            { _ra3 = value; }
        }
        public double Xa3
        {
            get
            { return Math.Round(_xa3, 2); }
            set
            { _xa3 = value; }
        }
        public double F4
        {
            get
            { return _f4; }
            set
            { _f4 = value; }
        }
        public double Ra4
        {
            get
            { return Math.Round(_ra4, 2); }
            set
            { _ra4 = value; }
        }
        public double Xa4
        {
            get
            { return Math.Round(_xa4, 2); }
            set
            { _xa4 = value; }
        }
        public double F5
        {
            get
            { return _f5; }
            set
            { _f5 = value; }
        }
        public double Ra5
        {
            get
            { return Math.Round(_ra5, 2); }
            set
            { _ra5 = value; }
        }
        public double Xa5
        {
            get
            { return Math.Round(_xa5, 2); }
            set
            { _xa5 = value; }
        }
        public double F6
        {
            get
            { return _f6; }
            set
            { _f6 = value; }
        }
        public double Ra6
        {
            get
            { return Math.Round(_ra6, 2); }
            set
            { _ra6 = value; }
        }
        public double Xa6
        {
            get
            { return Math.Round(_xa6, 2); }
            set
            { _xa6 = value; }
        }
        public double F7
        {
            get
            { return _f7; }
            set
            { _f7 = value; }
        }
        public double Ra7
        {
            get
            { return Math.Round(_ra7, 2); }
            set
            { _ra7 = value; }
        }
        public double Xa7
        {
            get
            { return Math.Round(_xa7, 2); }
            set
            { _xa7 = value; }
        }
        public double F8
        {
            get
            { return _f8; }
            set
            { _f8 = value; }
        }
        public double Ra8
        {
            get
            { return Math.Round(_ra8, 2); }
            set
            { _ra8 = value; }
        }
        public double Xa8
        {
            get
            { return Math.Round(_xa8, 2); }
            set
            { _xa8 = value; }
        }
        public double F9
        {
            get
            { return _f9; }
            set
            { _f9 = value; }
        }
        public double Ra9
        {
            get
            { return Math.Round(_ra9, 2); }
            set
            { _ra9 = value; }
        }
        public double Xa9
        {
            get
            { return Math.Round(_xa9, 2); }
            set
            { _xa9 = value; }
        }
        public double F10
        {
            get
            { return _f10; }
            set
            { _f10 = value; }
        }
        public double Ra10
        {
            get
            { return Math.Round(_ra10, 2); }
            set
            { _ra10 = value; }
        }
        public double Xa10
        {
            get
            { return Math.Round(_xa10, 2); }
            set
            { _xa10 = value; }
        }
        public double F11
        {
            get
            { return _f11; }
            set
            { _f11 = value; }
        }
        public double Ra11
        {
            get
            { return Math.Round(_ra11, 2); }
            set
            { _ra11 = value; }
        }
        public double Xa11
        {
            get
            { return Math.Round(_xa11, 2); }
            set
            { _xa11 = value; }
        }
        /// <summary>
        /// Plain accessor with no default, unlike Name and Btyp.
        /// </summary>
        public string Comment
        {
            get
            { return _comment; }
            set
            { _comment = value; }
        }
        /// <summary>
        /// Every new antenna builds its own lists and fills them with the seeded entries, so
        /// editing one antenna's catalogues never reaches another.
        /// </summary>
        public CAntenne()
        {
            // Each default below goes through its property, so these values land in the fields
            // unchanged, with no rounding on write.
            Name = "Neue Antenne";

            // The three lists must exist before the seeding below, because every Add call further
            // down would fail on a null list if these lines came after it.
            _tunerDats = new List<CTunerDat>();
            _balunDats = new List<CCableDat>();
            _feederDats = new List<CCableDat>();

            d = 2.00;
            Length = 0.0;
            ideal = true;
            ocf = 50.0;
            // Default frequencies in MHz, one per band, rising from 1.8 to 50.
            F1 = 1.800;
            F2 = 3.650;
            F3 = 5.360;
            F4 = 7.100;
            F5 = 10.100;
            F6 = 14.150;
            F7 = 18.100;
            F8 = 21.100;
            F9 = 24.900;
            F10 = 28.500;
            F11 = 50.000;
            // Only the resistances are seeded; Xa1 to Xa11 keep their default of 0.
            Ra1 = 50.0;
            Ra2 = 50.0;
            Ra3 = 50.0;
            Ra4 = 50.0;
            Ra5 = 50.0;
            Ra6 = 50.0;
            Ra7 = 50.0;
            Ra8 = 50.0;
            Ra9 = 50.0;
            Ra10 = 50.0;
            Ra11 = 50.0;
            // An empty string rather than null means callers can read Btyp without a null check on
            // a new antenna.
            Btyp = "";
            Bvorn = true;

            // Entry 0 stands for "no tuner": zero capacitance and tiny inductance steps.
            CTunerDat tuner = new CTunerDat();
            tuner.Name = "Ohne Tuner";
            tuner.Lmin = 0.00001;
            tuner.Lmax = 0.00001;
            tuner.dL = 0.00001;
            tuner.Cmin = 0.00;
            tuner.Cmax = 0.00;
            tuner.dC = 0.001;
            tuner.QL = 25000.0;
            tuner.QC = 100000.0;
            tuner.Ce = 0.00;
            tuner.Ca = 0.00;
            // Adding this entry first puts it at position 0, the same value the tuner index field
            // keeps after construction.
            _tunerDats.Add(tuner);

            // This entry leaves Ce, Ca and the three flags unset, so they keep whatever a new
            // CTunerDat starts with, while entries 0 and 3 set Ce and Ca explicitly.
            tuner = new CTunerDat();
            tuner.Name = "LDG11MP";
            tuner.Cmin = 15.00;
            tuner.Cmax = 3840;
            tuner.dC = 15;
            tuner.Lmin = 0.1;
            tuner.Lmax = 25.6;
            tuner.dL = 0.1;
            tuner.QL = 250.0;
            tuner.QC = 1000.0;
            _tunerDats.Add(tuner);

            // This tuner has much finer steps than the previous one: dC 1.5 against 15, and dL
            // 0.04 against 0.1.
            tuner = new CTunerDat();
            tuner.Name = "BX-1200";
            tuner.Cmin = 15.00;
            tuner.Cmax = 4335;
            tuner.dC = 1.5;
            tuner.Lmin = 0.4;
            tuner.Lmax = 68.5;
            tuner.dL = 0.04;
            tuner.QL = 250.0;
            tuner.QC = 1000.0;
            tuner.Comment = "vereinfacht nach N0CALL";
            _tunerDats.Add(tuner);

            // This is the only seeded tuner that sets HP1, TP1 and symm to true.
            tuner = new CTunerDat();
            tuner.Name = "Jonas";
            tuner.Cmin = 10.00;
            tuner.Cmax = 796.0;
            tuner.dC = 3.00;
            tuner.Lmin = 0.1;
            tuner.Lmax = 31.75;
            tuner.dL = 0.25;
            tuner.QL = 200.0;
            tuner.QC = 1000.0;
            tuner.Ce = 10.00;
            tuner.Ca = 10.00;
            tuner.HP1 = true;
            tuner.TP1 = true;
            tuner.symm = true;
            tuner.Comment = "symmetrisch/unsymmetrisch";
            _tunerDats.Add(tuner);

            // Each cable lists its loss at one or more frequencies. Most give a single value at 10
            // MHz, while one gives nine pairs in rising frequency.
            CCableDat cabel = new CCableDat();
            // The feed-line list has no "none" entry: its position 0 is this real line, unlike the
            // tuner and balun lists.
            cabel.Name = "Hühnerleiter 1";
            cabel.Zw = 600.0;
            cabel.VF = 0.95;
            cabel.F1 = 10.0;
            cabel.dB1 = 0.160;
            _feederDats.Add(cabel);

            // Frequencies F1 to F9 rise from 3.5 to 50 and the losses rise from 0.63 to 1.57, so
            // the pairs stay in ascending order.
            cabel = new CCableDat();
            cabel.Name = "CQ553";
            cabel.Zw = 392.0;
            cabel.VF = 0.891;
            cabel.F1 = 3.5;
            cabel.dB1 = 0.63;
            cabel.F2 = 7.0;
            cabel.dB2 = 0.68;
            cabel.F3 = 10.1;
            cabel.dB3 = 0.74;
            cabel.F4 = 14.0;
            cabel.dB4 = 0.82;
            cabel.F5 = 18.1;
            cabel.dB5 = 0.90;
            cabel.F6 = 21;
            cabel.dB6 = 0.96;
            cabel.F7 = 24.9;
            cabel.dB7 = 1.05;
            cabel.F8 = 28.0;
            cabel.dB8 = 1.11;
            cabel.F9 = 50.0;
            cabel.dB9 = 1.57;
            cabel.Comment = "N1CALL, FA11/16";
            _feederDats.Add(cabel);

            // Same Zw and VF as the next entry; the two differ only in loss at 10 MHz, 5.0 against
            // 2.2.
            cabel = new CCableDat();
            cabel.Name = "RG58";
            cabel.Zw = 50.0;
            cabel.VF = 0.66;
            cabel.F1 = 10.0;
            cabel.dB1 = 5.0;
            _feederDats.Add(cabel);

            cabel = new CCableDat();
            cabel.Name = "RG213";
            cabel.Zw = 50.0;
            cabel.VF = 0.66;
            cabel.F1 = 10.0;
            cabel.dB1 = 2.2;
            _feederDats.Add(cabel);

            // The same name and values appear again in the balun list below, but as a separate
            // object, so editing one entry leaves the other as it is.
            cabel = new CCableDat();
            cabel.Name = "Ltspr.-Kabel";
            cabel.Zw = 100.0;
            cabel.VF = 0.7;
            cabel.F1 = 10.0;
            cabel.dB1 = 13.0;
            cabel.Comment = "auch Netzleitung";
            _feederDats.Add(cabel);

            // Entry 0 stands for "no balun" with length 0; the other seeded baluns are 1.0 long,
            // and the feed lines leave Length at 0.
            cabel = new CCableDat();
            cabel.Name = "Ohne Balun";
            // Only Name and Length are set here, so every other value of this entry is whatever a
            // new CCableDat holds.
            cabel.Length = 0.0;
            _balunDats.Add(cabel);

            // This balun and the next both set Length to 1.0, unlike position 0.
            cabel = new CCableDat();
            cabel.Name = "RG316U";
            cabel.Zw = 50.0;
            cabel.VF = 0.7;
            cabel.F1 = 10.0;
            cabel.dB1 = 8.5;
            cabel.Comment = "AD=2,5mm";
            cabel.Length = 1.0;
            _balunDats.Add(cabel);

            cabel = new CCableDat();
            cabel.Name = "Ltspr.-Kabel";
            cabel.Zw = 100.0;
            cabel.VF = 0.7;
            cabel.F1 = 10.0;
            cabel.dB1 = 13.0;
            cabel.Comment = "auch 2 Teflon-Drähte";
            cabel.Length = 1.0;
            _balunDats.Add(cabel);
        }
        /// <summary>
        /// Left at 0 by the constructor; position 0 of each list holds the first seeded entry.
        /// </summary>
        private int _nrTun;
        /// <summary>
        /// The setter takes any integer, negative or past the end of the tuner list, without a
        /// range check.
        /// </summary>
        public int nrTun { get { return _nrTun; } set { _nrTun = value; } }
        private IList<CTunerDat> _tunerDats;
        /// <summary>
        /// The setter replaces the whole list, seeded entries included.
        /// </summary>
        public IList<CTunerDat> TunerDats
        {
            get
            { return _tunerDats; }
            set
            { _tunerDats = value; }
        }
        private int _nrBal;
        /// <summary>
        /// Like nrTun, it starts at 0 and accepts any value; position 0 of the balun list is the
        /// "no balun" entry.
        /// </summary>
        public int nrBal { get { return _nrBal; } set { _nrBal = value; } }
        private IList<CCableDat> _balunDats;
        /// <summary>
        /// Like TunerDats, assigning replaces the whole list; assigning null makes later reads
        /// return null.
        /// </summary>
        public IList<CCableDat> BalunDats
        {
            get
            { return _balunDats; }
            set
            { _balunDats = value; }
        }
        private int _nrFed;
        /// <summary>
        /// Starts at 0, which on a new antenna points to the first seeded feed line, not to a
        /// "none" entry.
        /// </summary>
        public int nrFed { get { return _nrFed; } set { _nrFed = value; } }
        private IList<CCableDat> _feederDats;
        /// <summary>
        /// Replacing this list also drops the five seeded feed lines; a list replaced on one
        /// antenna does not affect any other antenna.
        /// </summary>
        public IList<CCableDat> FeederDats
        {
            get
            { return _feederDats; }
            set
            { _feederDats = value; }
        }
    }
}
