/*
 * Serializable model of one circuit: its devices and wires, a frequency sweep (F1 to F2 in steps
 * of DF), a value FM, and load values RE, XE and XA kept as strings. The strings are parsed with
 * the current culture, so the default "0,01" reads as 0.01 only where the comma is the decimal
 * separator.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1
{
    [Serializable()]
    public class CCircuit
    {
        private IList<CDevice> _devices;
        private IList<CWire> _wires;
        private string _F1, _F2, _DF, _FM;
        private string nm, re, xe, xa, cm;

        public CCircuit()
        {
            _devices = new List<CDevice>();
            _wires = new List<CWire>();
            _F1 = "1";
            _F2 = "100";
            _DF = "0,01";
            _FM = "50";
        }

        public IList<CDevice> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        public IList<CWire> Wires
        {
            get { return _wires; }
            set { _wires = value; }
        }

        public string Name
        {
            get { return nm; }
            set { nm = value; }
        }

        public string F1
        {
            get { return _F1; }
            set { _F1 = value; }
        }

        public string F2
        {
            get { return _F2; }
            set { _F2 = value; }
        }

        public string DF
        {
            get { return _DF; }
            set { _DF = value; }
        }

        /// <summary>
        /// DF multiplied by 1000 in both directions; for example, DF "0,01" reads as "10".
        /// </summary>
        public string DFkc
        {
            get { return (Convert.ToDouble(_DF) * 1000).ToString(); }
            set { _DF = (Convert.ToDouble(value) / 1000).ToString(); }
        }

        public string FM
        {
            get { return _FM; }
            set { _FM = value; }
        }

        public string RE
        {
            get { return re; }
            set { re = value; }
        }

        public string XE
        {
            get { return xe; }
            set { xe = value; }
        }

        public string XA
        {
            get { return xa; }
            set { xa = value; }
        }

        /// <summary>
        /// Number of sweep steps. The getter first puts defaults back into empty fields, so reading
        /// it can change F1, F2, FM and DF.
        /// </summary>
        public string MP
        {
            get
            {
                if (_F1 == "") _F1 = "1";
                if (_F2 == "") _F2 = "100";
                if (_FM == "") _FM = "50";
                if (_DF == "") _DF = "0,01";
                double v1 = Convert.ToDouble(_F1);
                double v2 = Convert.ToDouble(_F2);
                double dv = Convert.ToDouble(_DF);
                int mp = 9900;
                // Defaults give (100 − 1)/0.01 = 9900; Convert.ToInt32 rounds to the nearest
                // integer, and a zero step falls back to 9900.
                if (dv != 0) mp = Convert.ToInt32((v2 - v1) / dv);
                return mp.ToString();
            }
            set
            {
                int mp = Convert.ToInt32(value);
                double v1 = Convert.ToDouble(_F1);
                double v2 = Convert.ToDouble(_F2);
                if (mp > 0)
                {
                    // Setting a step count recomputes DF, for example 990 steps over 1..100 gives
                    // 0.1. Counts of zero or less reset DF to the default, and empty F1 or F2 are
                    // not defaulted here.
                    double dv = (v2 - v1) / mp;
                    _DF = dv.ToString();
                }
                else _DF = "0,01";
            }
        }

        public string Comment
        {
            get { return cm; }
            set { cm = value; }
        }

    }
}
