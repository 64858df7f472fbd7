/*
 * Builds a schematic of a generator, a feed line and a load, and moves impedances across that line
 * in both directions. initDrawingK and initDrawingB lay out a coax (KK) or two-wire (BK) line
 * between x=480 and x=600, with the generator on the left and the load on the right. Later methods
 * find parts again by these coordinates and Typ strings. setESB carries the stored RE/XE to the
 * load end, using line Y-parameters that calcYPrm leaves in static fields, and rebuilds the right
 * side. setZE and getZa copy parts into a new circuit and hand it to CNodes, CKLM and CBP, which
 * write back RE and XE.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace WindowsFormsApplication1
{
    public static class CSynthese
    {
        /// <summary>
        /// Circuit worked on by the current call. Every public method overwrites it with its
        /// argument before using it.
        /// </summary>
        private static CCircuit circ = null;
        /// <summary>
        /// Form whose cableK and cableB supply the default cable data. initCommon disposes the old
        /// form and creates a new one each time a layout is built.
        /// </summary>
        private static Form2 frm2 = null;

        //Y-Parameter
        private static double g11 = 0; private static double b11 = 0;
        /// <summary>
        /// Filled by calcYPrm in millisiemens (the 1000 factor) and read right afterwards by
        /// setESB. The line is symmetric, so the 21 and 22 values are copies of the 12 and 11
        /// values.
        /// </summary>
        private static double g12 = 0; private static double b12 = 0;
        private static double g21 = 0; private static double b21 = 0;
        private static double g22 = 0; private static double b22 = 0;
        //***********

        //---------------------------Speiseleitungen---------------------------------------------
        private static void initCommon(CCircuit c)
        {
            // Must run before anything reads frm2, because the cable defaults come from the Form2
            // created here.
            circ = c;
            if (frm2 != null) frm2.Dispose();
            frm2=new Form2();

            //Elemente im Schaltbild löschen
            for (int i = 0; i < circ.Devices.Count; i++) circ.Devices[i].Parameters.Clear();
            // Parameters are cleared first, then devices and wires, which leaves an empty
            // schematic for the two end devices below.
            circ.Devices.Clear();
            circ.Wires.Clear();

            //Generator
            CDevice _Rg = new CDevice();
            // Generator at x=60. clearOldCirc keeps it because that method only removes devices
            // whose X0 is above 80.
            _Rg.X0 = 60;
            _Rg.Y0 = 120;
            _Rg.Typ = "RG";
            _Rg.Dir = "E";

            CParameter _prg = new CParameter();
            _prg.PName = "RG(Ohm)";
            _prg.PValue = 50;
            _Rg.Parameters.Add(_prg);

            CParameter _pgen = new CParameter();
            _pgen.PName = "Pmax(Watt)";
            _pgen.PValue = 0;
            _Rg.Parameters.Add(_pgen);

            circ.Devices.Add(_Rg);

            //Last
            CDevice _Rl = new CDevice();
            // Load at x=760, right of 600. setESB keeps this RL device, writes the computed
            // resistance into its first parameter, and removes every other device there.
            _Rl.X0 = 760;
            _Rl.Y0 = 120;
            _Rl.Typ = "RL";
            _Rl.Dir = "E";

            CParameter _prl = new CParameter();
            _prl.PName = "RL(Ohm)";
            _prl.PValue = 50;
            _Rl.Parameters.Add(_prl);

            circ.Devices.Add(_Rl);
        }

        /// <summary>
        /// Coax layout: the shared generator and load, a KK cable at x=540, a ground wire along
        /// y=160 across the drawing, and signal wires at y=80 leading to and from the cable.
        /// </summary>
        public static void initDrawingK(CCircuit c)
        {
            // initCommon must come first, because it clears the circuit and creates frm2, which
            // the parameters below read.
            initCommon(c);

            CDevice _Kk = new CDevice();
            // X0=540 lies strictly between 480 and 600, which is how setESB finds the cable. It is
            // also the exact value setZE and getZa test to tell coax from two-wire.
            _Kk.X0 = 540;
            _Kk.Y0 = 80;
            _Kk.Typ = "KK";
            _Kk.Dir = "E";

            // The order Zw, length, VF, attenuation matters: setESB reads indices 0 to 3 by
            // position, not by PName.
            CParameter _zw = new CParameter();
            _zw.PName = "Zw(Ohm)";
            _zw.PValue = Convert.ToSingle(frm2.cableK.Zw);
            _zw.Comment=frm2.cableK.Typ;
            _Kk.Parameters.Add(_zw);

            CParameter _ll = new CParameter();
            _ll.PName = "l(m)";
            // Length starts at 0, which calcYPrm replaces with a 0.0001 m lossless piece.
            _ll.PValue = 0;
            _Kk.Parameters.Add(_ll);

            CParameter _vf = new CParameter();
            _vf.PName = "VF";
            _vf.PValue = Convert.ToSingle(frm2.cableK.VF);
            _Kk.Parameters.Add(_vf);

            CParameter _db = new CParameter();
            _db.PName = "a(dB/100m)";
            _db.PValue = Convert.ToSingle(frm2.cableK.dB);
            _db.Comment = frm2.cableK.Typ;
            _Kk.Parameters.Add(_db);

            CParameter _fdb = new CParameter();
            _fdb.PName = "@f(MHz)";
            _db.PValue = Convert.ToSingle(frm2.cableK.dB);
            _db.Comment = frm2.cableK.Typ;
            _Kk.Parameters.Add(_fdb);

            circ.Devices.Add(_Kk);

            //Masse
            CWire _m1 = new CWire();
            _m1.X1 = 80;
            _m1.Y1 = 160;
            _m1.X2 = 760;
            _m1.Y2 = 160;

            circ.Wires.Add(_m1);

            //GenKabel
            CWire _g1 = new CWire();
            _g1.X1 = 80;
            _g1.Y1 = 80;
            _g1.X2 = 480;
            _g1.Y2 = 80;

            circ.Wires.Add(_g1);

            //Kabel-Abgl
            CWire _a1 = new CWire();
            _a1.X1 = 540;
            _a1.Y1 = 100;
            _a1.X2 = 540;
            _a1.Y2 = 160;

            circ.Wires.Add(_a1);

            //Kabel-Verb
            CWire _v1 = new CWire();
            _v1.X1 = 600;
            _v1.Y1 = 80;
            _v1.X2 = 760;
            _v1.Y2 = 80;

            circ.Wires.Add(_v1);

            // Starting measured impedance of 50+j0, so setESB has a nonzero RE/XE to work from.
            circ.RE = "50";
            circ.XE = "0";
        }

        /// <summary>
        /// Two-wire layout with a BK cable at x=540. Wires run on y=80 and y=160 on both sides,
        /// plus vertical stubs at x=480 and x=600 from y=160 up to y=120.
        /// </summary>
        public static void initDrawingB(CCircuit c)
        {
            initCommon(c);

            CDevice _Bk = new CDevice();
            _Bk.X0 = 540;
            _Bk.Y0 = 100;
            _Bk.Typ = "BK";
            _Bk.Dir = "E";

            CParameter _zw = new CParameter();
            _zw.PName = "Zw(Ohm)";
            _zw.PValue = Convert.ToSingle(frm2.cableB.Zw);
            _zw.Comment = frm2.cableB.Typ;
            _Bk.Parameters.Add(_zw);

            CParameter _ll = new CParameter();
            _ll.PName = "l(m)";
            _ll.PValue = 0;
            _Bk.Parameters.Add(_ll);

            CParameter _vf = new CParameter();
            _vf.PName = "VF";
            _vf.PValue = Convert.ToSingle(frm2.cableB.VF);
            _Bk.Parameters.Add(_vf);

            CParameter _db = new CParameter();
            _db.PName = "a(dB/100m)";
            _db.PValue = Convert.ToSingle(frm2.cableB.dB);
            _db.Comment = frm2.cableB.Typ;;
            _Bk.Parameters.Add(_db);

            CParameter _fdb = new CParameter();
            _fdb.PName = "@f(MHz)";
            _db.PValue = Convert.ToSingle(frm2.cableB.dB);
            _db.Comment = frm2.cableB.Typ;
            _Bk.Parameters.Add(_fdb);

            circ.Devices.Add(_Bk);

            //Kabel-Abgl
            CWire _a1 = new CWire();
            _a1.X1 = 80;
            _a1.Y1 = 160;
            _a1.X2 = 480;
            _a1.Y2 = 160;

            circ.Wires.Add(_a1);

            //Kabel Verb
            CWire _v1 = new CWire();
            _v1.X1 = 600;
            _v1.Y1 = 160;
            _v1.X2 = 760;
            _v1.Y2 = 160;

            circ.Wires.Add(_v1);

            //Masse
            CWire _m1 = new CWire();
            _m1.X1 = 80;
            _m1.Y1 = 80;
            _m1.X2 = 480;
            _m1.Y2 = 80;

            circ.Wires.Add(_m1);

            //GenKabel
            CWire _g1 = new CWire();
            _g1.X1 = 600;
            _g1.Y1 = 80;
            _g1.X2 = 760;
            _g1.Y2 = 80;

            circ.Wires.Add(_g1);

            //Kabel-Abgl
            CWire _a2 = new CWire();
            // This stub survives clearOldCirc because both its ends are at x=480. The matching
            // x=600 stub survives setESB for the same reason.
            _a2.X1 = 480;
            _a2.Y1 = 160;
            _a2.X2 = 480;
            _a2.Y2 = 120;

            circ.Wires.Add(_a2);

            //Kabel-Verb
            CWire _v2 = new CWire();
            _v2.X1 = 600;
            _v2.Y1 = 160;
            _v2.X2 = 600;
            _v2.Y2 = 120;

            circ.Wires.Add(_v2);

            circ.RE = "50";
            circ.XE = "0";
        }
        //---------------------------------------------------------------------------------------

        //Feldgrößen
        //--------------------------------------------------------------------------------------------------------
        private static void calcYPrm(double f, double Zw, double l, double vf, double a)
        {
            // A zero length would make T1 and T2 both zero, so D1 would divide by zero. A 0.0001 m
            // lossless piece is used instead.
            if(l==0)
            {
                l = 0.0001; a = 0;
            }
            double w0 = 0.06283185307179587;
            // Loss per metre, scaled with the square root of frequency from the per-100 m
            // parameter (hence the /100).
            double a_w = a * Math.Sqrt(f / w0) / 100;
            double a_db = l * a_w * 0.115;//0.11512925
            // Electrical phase length. It grows with frequency and length and shrinks as the
            // velocity factor rises.
            double ph = 1000 * f * l / 300 / vf;

            double Ed = Math.Exp(a_db);
            double Cs = Math.Cos(ph);
            double Sn = Math.Sin(ph);

            // With x=a_db and p=ph, T1+jT2 equals 2 sinh(x+jp) and T3+jT4 equals 2 cosh(x+jp).
            double T1 = Ed * Cs - Cs / Ed;
            double T2 = Ed * Sn + Sn / Ed;
            double T3 = Ed * Cs + Cs / Ed;
            double T4 = Ed * Sn - Sn / Ed;

            // D1 is 1000/(|T1+jT2|^2 Zw). Multiplying by the conjugate (T1-jT2) gives Y11 =
            // coth/Zw and Y12 = -1/(Zw sinh). Example: ph=π/2, no loss, Zw=50 gives T1=0, T2=2,
            // T3=T4=0 and D1=5, so g11=b11=0, g12=0 and b12=20 mS.
            double D1 = 1000 / (T1 * T1 + T2 * T2)/Zw;
            g11 = D1 * (T1 * T3 + T2 * T4);
            b11 = D1 * (T1 * T4 - T3 * T2);
            g12 = -2 * D1 * T1;
            b12 = 2 * D1 * T2;
            // A symmetric, reciprocal line needs no further computation for the remaining entries.
            g21 = g12;
            b21 = b12;
            g22 = g11;
            b22 = b11;
        }
        //--------------------------------------------------------------------------------------------------------

        //Ereignisse
        //--------------------------------------------------------------------------------------------------------
        public static string getSWR_Ant(CCircuit c)
        {
            circ = c;
            double w = Convert.ToDouble(circ.FM) / 1000 * 2 * Math.PI;
            return CBP.getSWRA().ToString("0.0#");
        }
        
        /// <summary>
        /// Carries the measured RE+jXE back through the cable found between x=480 and 600 to the
        /// load end. It writes the resulting resistance into RL, replaces the other parts right of
        /// x=600 with one series L or C for the reactance, and stores the reactance in XA.
        /// </summary>
        public static void setESB(CCircuit c)
        {
            circ = c;
            // The same w feeds calcYPrm and converts the reactance into an L or C value.
            double w = Convert.ToDouble(circ.FM) / 1000 * 2 * Math.PI;

            double _ra = 0;
            double _xa = 0;

            // Used when no KK or BK device lies between x=480 and 600: a 50 ohm, zero-length,
            // lossless line.
            double zw = 50;//start-werte
            double l = 0;
            double vf = 1;
            double a = 0;

            // Any exception ends the method without a message, possibly after part of the circuit
            // has already been rebuilt.
            try
            {
                // The loop runs backwards, so if several cable devices match, the one earliest in
                // the list is read last and wins.
                for (int i = circ.Devices.Count - 1; i >= 0; i--)
                {
                    CDevice d = circ.Devices[i];
                    if (d.X0 > 480 & d.X0 < 600 & (d.Typ == "KK" | d.Typ == "BK"))
                    {
                        zw = d.Parameters[0].PValue;
                        l = d.Parameters[1].PValue;
                        vf = d.Parameters[2].PValue;
                        a = d.Parameters[3].PValue;
                    }
                }

                calcYPrm(w, zw, l, vf, a);//starten erst wenn alle Parameter eingelesen sind!

                // Real and imaginary parts of y12*y21.
                double y12r12i = g12 * g21 - b12 * b21;
                double y12r21i = g12 * b21 + g21 * b12;

                double re = Convert.ToDouble(circ.RE);
                double xe = Convert.ToDouble(circ.XE);

                // Measured admittance in mS. RE=XE=0 gives NaN, and the circuit is then left
                // unchanged.
                double g_a = 1000 * re / (re * re + xe * xe);
                // Example: RE=50, XE=0 gives g_a=20 mS and b_a=0. RE=30, XE=40 gives 12 mS and -16
                // mS.
                double b_a = -1000 * xe / (re * re + xe * xe);

                // t1+jt2 = y11 - Ya. t4+jt5 = y12*y21/(y11 - Ya) - y22, with the complex division
                // done through the conjugate over t3.
                double t1 = g11 - g_a;
                double t2 = b11 - b_a;
                double t3 = t1 * t1 + t2 * t2;

                double t4 = (y12r12i * t1 + y12r21i * t2) / t3 - g22;//y-streich
                double t5 = (t1 * y12r21i - y12r12i * t2) / t3 - b22;

                // Inverts t4+jt5 back to ohms as 1000/(t4+jt5). Example: with the quarter-wave
                // line from calcYPrm and a measured 50 ohm, t1=-20, t3=400 and t4=20, so _ra=50
                // and _xa=0.
                _ra = 1000 * t4 / (t4 * t4 + t5 * t5);
                // A negative resistance only raises a message; the calculation continues with that
                // value.
                if (_ra < 0)
                    MessageBox.Show("Falsch abgelesener Messwert RE oder XE! (negatives RA)", "Fehler");
                // Only magnitudes below 0.0001, of either sign, are replaced, so RL never ends up
                // at exactly zero.
                if (Math.Abs(_ra) < 0.0001) _ra = 0.0001;
                _xa = -1000 * t5 / (t4 * t4 + t5 * t5);
                // NaN makes every comparison above false, so it reaches this check unchanged.
                if (double.IsNaN(_ra) | double.IsNaN(_xa)) return;

                // Wires lying wholly at x>=600 are removed, except those on the y=160 row and the
                // vertical x=600 stub. The backward loop keeps indices valid while removing.
                for (int i = circ.Wires.Count - 1; i >= 0; i--)
                {
                    CWire w1 = circ.Wires[i];
                    if (w1.X1 >= 600 & w1.X2 >= 600)
                    {
                        if (!(w1.Y1 == 160 & w1.Y2 == 160) & !(w1.X1 == 600 & w1.X2 == 600))
                            circ.Wires.Remove(w1);
                    }
                }

                // Everything right of x=600 except RL is removed, and RL receives the new
                // resistance.
                for (int i = circ.Devices.Count - 1; i >= 0; i--)
                {
                    CDevice d = circ.Devices[i];
                    if (d.X0 > 600 & d.Typ != "RL")
                        circ.Devices.Remove(d);

                    if (d.Typ == "RL") d.Parameters[0].PValue = Convert.ToSingle(_ra);
                }

                // Reactances under 0.1 ohm count as zero and yield a 0 µH coil, which setZE and
                // getZa later raise to 0.000001.
                if (Math.Abs(_xa) < 0.1) _xa = 0;
                if (_xa >= 0)
                {
                    CDevice _l = new CDevice();
                    _l.X0 = 720;
                    _l.Y0 = 80;
                    _l.Typ = "L";
                    _l.Dir = "E";

                    CParameter _lpara = new CParameter();
                    _lpara.PName = "L(µH)";
                    // Inductance from X = wL, with a further division by 1000.
                    _lpara.PValue = Convert.ToSingle(_xa / w / 1000);
                    _l.Parameters.Add(_lpara);

                    CParameter _qpara = new CParameter();
                    _qpara.PName = "QL";
                    // Fixed quality factor of 1000 for the inserted coil.
                    _qpara.PValue = 1000;

                    _l.Parameters.Add(_qpara);

                    circ.Devices.Add(_l);

                    CWire w2 = new CWire();
                    // Connects the cable output at x=600 to the coil. The capacitor branch wires
                    // to x=720 instead, because the capacitor sits at 740.
                    w2.X1 = 600;
                    w2.Y1 = 80;
                    w2.X2 = 680;
                    w2.Y2 = 80;
                    circ.Wires.Add(w2);
                }
                else
                {
                    CDevice _c = new CDevice();
                    _c.X0 = 740;//hat bessere Abstände auf dem Schaltbild!
                    _c.Y0 = 80;
                    _c.Typ = "C";
                    _c.Dir = "E";

                    CParameter _cpara = new CParameter();
                    _cpara.PName = "C(pF)";
                    // From X = -1/(wC). _xa is negative here, so the value comes out positive.
                    _cpara.PValue = Convert.ToSingle(-1000 / w / _xa);
                    _c.Parameters.Add(_cpara);

                    circ.Devices.Add(_c);

                    CWire w2 = new CWire();
                    w2.X1 = 600;
                    w2.Y1 = 80;
                    w2.X2 = 720;
                    w2.Y2 = 80;
                    circ.Wires.Add(w2);
                }

                // XA receives the reactance after small values have been rounded to zero.
                circ.XA = _xa.ToString();

            }
            catch
            {
            }
        }
        //-------------------------Abglättung/Nsync-------------------------------------------

        public static void clearOldCirc(CCircuit c)
        {
            // Removes wires lying wholly at x<=480, except vertical ones on x=480, and adds a
            // ground wire from 80 to 480 at y=160. It then removes devices with X0 above 80 and up
            // to 480.
            circ = c;

            // Errors are swallowed without a message.
            try
            {
                //alten Drahtdrahtverhau löschen
                for (int i = circ.Wires.Count - 1; i >= 0; i--)
                {
                    CWire w1 = circ.Wires[i];
                    if (w1.X1 <= 480 & w1.X2 <= 480)
                        if (!(w1.X1 == 480 & w1.X2 == 480))
                            circ.Wires.Remove(w1);
                }

                //Masse zurückhaben
                CWire w2 = new CWire();
                w2.X1 = 80;
                w2.Y1 = 160;
                w2.X2 = 480;
                w2.Y2 = 160;

                circ.Wires.Add(w2);

                //alte Schaltelemente nach Draht löschen
                for (int i = circ.Devices.Count - 1; i >= 0; i--)
                {
                    CDevice d = circ.Devices[i];
                    // The cable at 540 and the load at 760 lie above 480 and also stay.
                    if (d.X0 > 80 & d.X0 <= 480)//Generatorwiderstand bleibt ("X0>80")
                        circ.Devices.Remove(d);
                }
            }
            catch
            {
            }
        }
        //-------------------------------------------------------------------------------------
        public static void setZE(CCircuit c)
        {
            // Finds the impedance at the feed line's input. It copies the cable and everything
            // right of it into a new circuit driven by a 50 ohm source, analyses it, and stores
            // the result in RE and XE.
            circ = c;
            string _typ = "";// KK(Koaxial) oder BK(Bifilar)

            //von Messstelle bis Antenne notieren
            double w = Convert.ToDouble(circ.FM);
            // cm holds the same device and wire objects as circ, so changes made through it, such
            // as the inductance fix below, also appear in circ.
            CCircuit cm = new CCircuit();

            try
            {
                //Masse und Koaximpedanz von Messstelle bis Antenne übertragen
                for (int i = circ.Devices.Count - 1; i >= 0; i--)
                {
                    CDevice d = new CDevice();
                    d = circ.Devices[i];
                    // Only a cable at exactly x=540 sets the type, which decides whether the extra
                    // x=480 stub is added.
                    if (d.Typ == "KK" & d.X0 == 540) _typ = "KK";
                    if (d.Typ == "BK" & d.X0 == 540) _typ = "BK";
                    if (d.Typ == "L")
                    {
                        // Zero inductance, as produced by setESB for a near-zero reactance, is
                        // raised to 0.000001 before analysis.
                        if (d.Parameters[0].PValue == 0) d.Parameters[0].PValue = 0.000001f;
                    }
                    if (d.X0 >= 480)//X0=Punkt rechts unten! ab hier wird gemessen!
                    {
                        cm.Devices.Add(d);
                    }
                }

                // Source placed just left of 480 in place of the left-side generator, which
                // X0>=480 excludes. Its parameters are positional: 50 ohm, then power 0.
                CDevice _g = new CDevice();
                _g.Typ = "RG";
                _g.X0 = 460;
                _g.Y0 = 120;
                _g.Dir = "E";
                _g.SF = 1;

                CParameter _g1 = new CParameter();
                _g1.PValue = 50;
                _g.Parameters.Add(_g1);

                CParameter _gP = new CParameter();
                _gP.PValue = 0;
                _g.Parameters.Add(_gP);

                cm.Devices.Add(_g);
                //-------

                //Masse I-V bei Bifilarkabel
                if (_typ == "BK")
                {
                    CWire _bf = new CWire();
                    _bf.X1 = 480;
                    _bf.Y1 = 160;
                    _bf.X2 = 480;
                    _bf.Y2 = 120;
                    cm.Wires.Add(_bf);
                }

                //Masse und Abgriff bis Antenne übertragen
                for (int i = circ.Wires.Count - 1; i >= 0; i--)
                {
                    CWire w1 = new CWire();
                    w1 = circ.Wires[i];
                    // Copies wires lying wholly at x>=480, plus any left-side wire on the y=160
                    // row.
                    if (w1.X1 >= 480 & w1.X2 >= 480)
                        cm.Wires.Add(w1);
                    else if (w1.Y1 == 160 & w1.Y2 == 160)
                        cm.Wires.Add(w1);
                }
                //------

                CNodes.circ = cm;
                // CNodes is given cm and cleared before setNodes numbers the nodes; that count is
                // passed to CKLM.
                CNodes.clearA();
                int nnc = CNodes.setNodes();

                // CKLM receives FM divided by 1000, without the 2π factor that setESB applies.
                CKLM.Start(w / 1000, cm, nnc);

                // Y-parameters are passed in the order g11, b11, g12, b12, g21, b21, g22, b22, and
                // getRE and getXE are read from CBP directly afterwards.
                CBP.setYParameter(CKLM.getG11(), CKLM.getB11(), CKLM.getG12(), CKLM.getB12(), CKLM.getG21(), CKLM.getB21(), CKLM.getG22(), CKLM.getB22());

                //Ergebnis: RE+jXE
                circ.RE = CBP.getRE().ToString();
                circ.XE = CBP.getXE().ToString();

                
            }
            catch
            {
                // Shown for failures in copying, analysis or reading the results. FM is converted
                // before the try, so a non-numeric FM throws to the caller instead.
                MessageBox.Show("Ermittlung der Eingangsimpedanz des Speisekabels unmöglich!", "Fehler");
            }
        }

        /// <summary>
        /// Same flow as setZE but over the whole circuit. All devices with X0&gt;=0 are copied,
        /// including the original generator, no substitute source is added, and the result also
        /// goes to RE and XE.
        /// </summary>
        public static void getZa(CCircuit c)
        {
            circ = c;
            string _typ = "";// KK(Koaxial) oder BK(Bifilar)

            //von Messstelle bis Antenne notieren
            double w = Convert.ToDouble(circ.FM);
            CCircuit cm = new CCircuit();

            try
            {
                //Masse und Koaximpedanz von Messstelle bis Antenne übertragen
                for (int i = circ.Devices.Count - 1; i >= 0; i--)
                {
                    CDevice d = new CDevice();
                    d = circ.Devices[i];
                    if (d.Typ == "KK" & d.X0 == 540) _typ = "KK";
                    if (d.Typ == "BK" & d.X0 == 540) _typ = "BK";
                    if (d.Typ == "L")
                    {
                        if (d.Parameters[0].PValue == 0) d.Parameters[0].PValue = 0.000001f;
                    }
                    if (d.X0 >= 0)
                    {
                        cm.Devices.Add(d);
                    }
                }

                //-------

                //Masse I-V bei Bifilarkabel
                if (_typ == "BK")
                {
                    CWire _bf = new CWire();
                    _bf.X1 = 480;
                    _bf.Y1 = 160;
                    _bf.X2 = 480;
                    _bf.Y2 = 120;
                    cm.Wires.Add(_bf);
                }

                //Masse und Abgriff bis Antenne übertragen
                for (int i = circ.Wires.Count - 1; i >= 0; i--)
                {
                    CWire w1 = new CWire();
                    w1 = circ.Wires[i];
                    // Takes wires that end at or right of 480 wherever they start, plus the y=160
                    // row.
                    if (w1.X1 >= 0 & w1.X2 >= 480)
                        cm.Wires.Add(w1);
                    else if (w1.Y1 == 160 & w1.Y2 == 160)
                        cm.Wires.Add(w1);
                }
                //------

                CNodes.circ = cm;
                CNodes.clearA();
                int nnc = CNodes.setNodes();

                CKLM.Start(w / 1000, cm, nnc);

                CBP.setYParameter(CKLM.getG11(), CKLM.getB11(), CKLM.getG12(), CKLM.getB12(), CKLM.getG21(), CKLM.getB21(), CKLM.getG22(), CKLM.getB22());

                //Ergebnis: RE+jXE
                circ.RE = CBP.getRE().ToString();
                circ.XE = CBP.getXE().ToString();

                
            }
            catch
            {
                // As in setZE, FM is converted outside the try, so only later failures reach this
                // message.
                MessageBox.Show("Ermittlung der Eingangsimpedanz des Speisekabels unmöglich!", "Fehler");
            }
        }
        //--------------------------------------------------------------------------------------------------------
    }
}
