/*
 * Holds one named record of settings: a name, six true/false flags, twelve double values and a
 * free-text comment, each kept in a private field behind a public read/write property. There is no
 * logic, so nothing limits which properties are set or in what order. Any meaning or consistency
 * among the values is left to the code that fills and reads the object.
 */
using System;
using System.Windows.Forms;

namespace DipolCalculator
{
    /// <summary>
    /// Runtime formatters that honour this attribute store the private fields by their field names,
    /// not the property names, so renaming or removing a field can stop data saved earlier from
    /// loading.
    /// </summary>
    [Serializable]
    public class CTunerDat
    {
        /// <summary>
        /// With the implicit parameterless constructor, a new instance starts with null strings,
        /// false flags and 0.0 for every double until a setter is called.
        /// </summary>
        private string name;
        private bool symmetric;
        private bool hp1;
        private bool tp1;
        private bool hp2;
        private bool tp2;
        /// <summary>
        /// Each value family here is a min, max, step and a separate double; nothing checks that
        /// the min is at most the max or that the step is above zero.
        /// </summary>
        private double cMin;
        private double cMax;
        private double cStep;
        private double qC;
        private double lMin;
        private double lMax;
        private double lStep;
        private double qL;
        private double ce;
        private double ca;
        private string comment;

        /// <summary>
        /// Each setter stores its value unchanged, so null, empty or duplicate names are all
        /// accepted.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// The property name differs from its backing field, symmetric.
        /// </summary>
        public bool symm
        {
            get
            {
                return symmetric;
            }
            set
            {
                symmetric = value;
            }
        }
        public bool HP1
        {
            get
            {
                return hp1;
            }
            set
            {
                hp1 = value;
            }
        }
        public bool TP1
        {
            get
            {
                return tp1;
            }
            set
            {
                tp1 = value;
            }
        }
        public bool HP2
        {
            get
            {
                return hp2;
            }
            set
            {
                hp2 = value;
            }
        }
        public bool TP2
        {
            get
            {
                return tp2;
            }
            set
            {
                tp2 = value;
            }
        }
        public double Cmin
        {
            get
            {
                return cMin;
            }
            set
            {
                cMin = value;
            }
        }
        public double Cmax
        {
            get
            {
                return cMax;
            }
            set
            {
                cMax = value;
            }
        }
        /// <summary>
        /// The property dC reads and writes the field cStep, and dL below uses lStep the same way.
        /// </summary>
        public double dC
        {
            get
            {
                return cStep;
            }
            set
            {
                cStep = value;
            }
        }
        public double QC
        {
            get
            {
                return qC;
            }
            set
            {
                qC = value;
            }
        }
        public double Lmin
        {
            get
            {
                return lMin;
            }
            set
            {
                lMin = value;
            }
        }
        public double Lmax
        {
            get
            {
                return lMax;
            }
            set
            {
                lMax = value;
            }
        }
        public double dL
        {
            get
            {
                return lStep;
            }
            set
            {
                lStep = value;
            }
        }
        public double QL
        {
            get
            {
                return qL;
            }
            set
            {
                qL = value;
            }
        }
        public double Ce
        {
            get
            {
                return ce;
            }
            set
            {
                ce = value;
            }
        }
        public double Ca
        {
            get
            {
                return ca;
            }
            set
            {
                ca = value;
            }
        }
        /// <summary>
        /// Comment stays null until it is set.
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }
    }
}
