/*
 * Serializable record for one cable entry: two strings and three doubles exposed through plain
 * properties, with no validation.
 */
using System;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class CCabledat
    {
        string tp, cm;
        double zw, vf, db;

        public string Typ
        {
            get { return tp; }
            set { tp = value; }
        }
        public double Zw
        {
            get { return zw; }
            set { zw = value; }
        }
        public double VF
        {
            get { return vf; }
            set { vf = value; }
        }
        public double dB
        {
            get { return db; }
            set { db = value; }
        }
        public string Comment
        {
            get { return cm; }
            set { cm = value; }
        }
    }
}
