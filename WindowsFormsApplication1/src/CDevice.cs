/*
 * Holds one schematic part: its type code, position, orientation, mirror factor, parameters,
 * comment and six integer slots J to O. The pin coordinate properties find where each named pin
 * lands on the drawing. They take a fixed offset for the type, rotate it by the orientation set
 * through Dir, and scale the offset across the axis by SF. Properties for pins a type lacks return
 * 0.
 */
using System;
using System.Collections.Generic;
using DipolCalculator;

namespace WindowsFormsApplication1
{
    [Serializable()]
    public class CDevice
    {
        private IList<CParameter> _parameters;
        /// <summary>
        /// si and co are the sine and cosine of the part's rotation and are set only through Dir.
        /// Both start at 0, while sf starts at 1.
        /// </summary>
        private int ix = 0, si, co, sf = 1;
        private string tp, cm;
        private int x0, y0, j, k, l, m, n, o;

        public CDevice()
        {
             _parameters = new List<CParameter>();
        }

        public string Typ
        {
            get { return tp; }
            set { tp = value; }
        }

        public int Index
        {
            get { return ix; }
            set { ix = value; }
        }

        public int X0
        {
            get { return x0; }
            set { x0 = value; }
        }

        public int Y0
        {
            get { return y0; }
            set { y0 = value; }
        }

        /// <summary>
        /// E, N, W and S stand for rotations of 0, 90, 180 and 270 degrees. Until Dir is set, si
        /// and co are both 0 and the getter returns an empty string.
        /// </summary>
        public string Dir
        {
            get
            {
                string wert = "";
                if (si == 0 & co == 1) wert = "E";
                if (si == 1 & co == 0) wert = "N";
                if (si == 0 & co == -1) wert = "W";
                if (si == -1 & co == 0) wert = "S";
                return wert;
            }
            set
            {
                // Any other value leaves the orientation unchanged.
                switch (value)
                {
                    case "E": si = 0;
                        co = 1; break;
                    case "N": si = 1;
                        co = 0; break;
                    case "W": si = 0;
                        co = -1; break;
                    case "S": si = -1;
                        co = 0; break;
                }
            }
        }

        /// <summary>
        /// transPin multiplies only the offset across the part's axis by SF, so -1 mirrors the
        /// pins.
        /// </summary>
        public int SF
        {
            get { return sf; }
            set { sf = value; }
        }

        /// <summary>
        /// Offsets describe a part facing E, with positive yp pointing up on screen. A type or pin
        /// not listed keeps offset 0, so the pin lands at (x0, y0).
        /// </summary>
        private int transPin(string pin, bool x)
        {
            int xp = 0, yp = 0;

            switch (Typ)
            {
                case "R":
                case "L":
                    if (pin == "J")
                    {
                        xp = -40;
                        yp = 0;
                    }
                    if (pin == "K")
                    {
                        xp = 40;
                        yp = 0;
                    }
                    break;
                case "C":
                    if (pin == "J")
                    {
                        xp = -20;
                        yp = 0;
                    }
                    if (pin == "K")
                    {
                        xp = 20;
                        yp = 0;
                    }
                    break;
                case "La":
                case "KK":
                    if (pin == "J")
                    {
                        xp = -60;
                        yp = 0;
                    }
                    if (pin == "K")
                    {
                        xp = 60;
                        yp = 0;
                    }
                    if (pin == "L")
                    {
                        xp = 0;
                        yp = -20;
                    }
                    break;
                case "Laa":
                    if (pin == "J")
                    {
                        xp = -60;
                        yp = 0;
                    }
                    if (pin == "K")
                    {
                        xp = 60;
                        yp = 0;
                    }
                    if (pin == "L")
                    {
                        xp = 20;
                        yp = -20;
                    }
                    if (pin == "M")
                    {
                        xp = -20;
                        yp = -20;
                    }
                    break;
                case "U2":
                    if (pin == "J")
                    {
                        xp = -40;
                        yp = 20;
                    }
                    if (pin == "K")
                    {
                        xp = 40;
                        yp = 20;
                    }
                    if (pin == "L")
                    {
                        xp = -40;
                        yp = -20;
                    }
                    if (pin == "M")
                    {
                        xp = 40;
                        yp = -20;
                    }
                    break;
                case "BK":
                    if (pin == "J")
                    {
                        xp = -60;
                        yp = 20;
                    }
                    if (pin == "K")
                    {
                        xp = 60;
                        yp = 20;
                    }
                    if (pin == "L")
                    {
                        xp = -60;
                        yp = -20;
                    }
                    if (pin == "M")
                    {
                        xp = 60;
                        yp = -20;
                    }
                    break;
                case "RG":
                    if (pin == "J")
                    {
                        xp = 20;
                        yp = 40;
                    }
                    if (pin == "K")
                    {
                        xp = 20;
                        yp = -40;
                    }
                    break;
                case "RL":
                    if (pin == "J")
                    {
                        xp = 0;
                        yp = 40;
                    }
                    if (pin == "K")
                    {
                        xp = 0;
                        yp = -40;
                    }
                    break;
                case "U3":
                    if (pin == "J")
                    {
                        xp = -40;
                        yp = 0;
                    }
                    if (pin == "K")
                    {
                        xp = 40;
                        yp = 0;
                    }
                    if (pin == "L")
                    {
                        xp = -40;
                        yp = -40;
                    }
                    if (pin == "M")
                    {
                        xp = 40;
                        yp = -40;
                    }
                    if (pin == "N")
                    {
                        xp = -40;
                        yp = 40;
                    }
                    if (pin == "O")
                    {
                        xp = 40;
                        yp = 40;
                    }
                    break;
            }
            // Screen y grows downward, so y subtracts the rotated offset. Example: RG at (100,100)
            // facing N has J offset (20,40), which gives x = 100 - 40 = 60 and y = 100 - 20 = 80.
            // Facing E, the same pin is at (120,60). Without Dir set, every pin falls on (x0, y0).
            if (x) return x0 + xp * co - sf * yp * si;
            else return y0 - sf * yp * co - xp * si;
        }

        /// <summary>
        /// J to O are stored integers; the pin coordinate properties do not read them.
        /// </summary>
        public int J
        {
            get { return j; }
            set { j = value; }
        }

        public int K
        {
            get { return k; }
            set { k = value; }
        }

        public int L
        {
            get { return l; }
            set { l = value; }
        }

        public int M
        {
            get { return m; }
            set { m = value; }
        }

        public int N
        {
            get { return n; }
            set { n = value; }
        }

        public int O
        {
            get { return o; }
            set { o = value; }
        }

        public int XJ
        {
            get {return transPin("J", true); } 
        }
        public int YJ
        {
            get { return transPin("J", false); }
        }
        public int XK
        {
            get { return transPin("K", true); }
        }
        public int YK
        {
            get { return transPin("K", false); }
        }
        /// <summary>
        /// The two-pin types R, C, L, RG and RL have no L pin and report 0 rather than their own
        /// position. Any other type, known or not, goes through transPin.
        /// </summary>
        public int XL
        {
            get
            {
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "RG" | Typ == "RL") return 0;
                else return transPin("L", true);
            }
        }
        public int YL
        {
            get
            {
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "RG" | Typ == "RL") return 0;
                else return transPin("L", false);
            }
        }
        /// <summary>
        /// KK and La have only three pins, so they are excluded here as well.
        /// </summary>
        public int XM
        {
            get
            {
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "RG" | Typ == "RL" | Typ == "KK" | Typ == "La") return 0;
                else return transPin("M", true);
            }
        }
        public int YM
        {
            get
            {
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "RG" | Typ == "RL" | Typ == "KK" | Typ == "La") return 0;
                else return transPin("M", false);
            }
        }
        /// <summary>
        /// Only U3 has pins N and O.
        /// </summary>
        public int XN
        {
            get
            {
                if (Typ == "U3") return transPin("N", true);
                else return 0;
            }
        }
        public int YN
        {
            get
            {
                if (Typ == "U3") return transPin("N", false);
                else return 0;
            }
        }
        public int XO
        {
            get
            {
                if (Typ == "U3") return transPin("O", true);
                else return 0;
            }
        }
        public int YO
        {
            get
            {
                if (Typ == "U3") return transPin("O", false);
                else return 0;
            }
        }
        public string Comment
        {
            get { return cm; }
            set { cm = value; }
        }
        /// <summary>
        /// The constructor starts this as an empty list, and the setter accepts any list, including
        /// null.
        /// </summary>
        public IList<CParameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
   }
}
