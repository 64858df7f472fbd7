/*
 * Models one schematic element placed at an origin point (X0, Y0) with one of four orientations,
 * and works out the coordinates of each of its pins. The orientation is kept as a sine/cosine pair
 * that is set through Dir. transPin looks up a fixed offset for a named pin of the element's type,
 * rotates it by that pair and scales its cross-axis part by sf. The XJ to YO properties call
 * transPin on every read and return 0 for pins a type does not have. The class also carries a type
 * code, an index, six integers J to O, a comment and a parameter list, which it only stores.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DipolCalculator;

namespace HamVNAS2
{
    /// <summary>
    /// Runtime serialization includes the private si, co and sf fields, so the orientation and flip
    /// survive a round trip even though Dir itself is computed from si and co.
    /// </summary>
    [Serializable]
    public class CDevice
    {
        private string tp;
        /// <summary>
        /// si and co hold the sine and cosine of the orientation, each -1, 0 or 1. Only the four
        /// pairs written by the Dir setter are meaningful. The parameterless constructor leaves co
        /// at 0, so until Dir is assigned the pair is (0,0), Dir reads "" and every pin falls on
        /// the origin.
        /// </summary>
        int si = 0;
        int co;
        int x0;
        int y0;
        /// <summary>
        /// j to o are plain storage with one integer per pin letter. Nothing in this class reads
        /// them, and they are separate from the coordinate properties XJ to YO that use the same
        /// letters.
        /// </summary>
        int j;
        int k;
        int l;
        int m;
        int n;
        int o;
        int ix = 0;
        /// <summary>
        /// sf multiplies the cross-axis (db) part of every pin offset. At its default of 1 the
        /// offsets are used as listed, and at -1 they are mirrored across the element's axis. For
        /// example, U2 pin J facing E moves from Y0-20 to Y0+20. Any other value scales that part.
        /// </summary>
        int sf = 1;
        string cm;
        /// <summary>
        /// Both constructors create an empty list, so Parameters is non-null unless a caller
        /// assigns null through its setter.
        /// </summary>
        IList<CParameter> _parameters;

        /// <summary>
        /// Goes through the property setters. An unknown dr such as "e" or "" is ignored by Dir,
        /// which leaves si and co at (0,0) with no valid orientation. spf replaces the default sf
        /// of 1 without any check.
        /// </summary>
        public CDevice(string tp, int x, int y, string dr, int spf)
        {
            Typ = tp;
            X0 = x;
            Y0 = y;
            Dir = dr;
            sf = spf;
            _parameters = new List<CParameter>();
        }

        /// <summary>
        /// Leaves Typ and the comment null, the orientation at (0,0) and sf at 1. Typ and Dir must
        /// be set before any pin coordinate means anything.
        /// </summary>
        public CDevice()
        {
            _parameters = new List<CParameter>();
        }

        public string Typ
        {
            get { return tp; }
            set { tp = value; }
        }
        /// <summary>
        /// Index defaults to 0 and plays no part in the pin geometry.
        /// </summary>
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
        /// Maps compass letters to the (si, co) pair: E=(0,1), N=(1,0), W=(0,-1), S=(-1,0). These
        /// are the sine and cosine of 0, 90, 180 and 270 degrees.
        /// </summary>
        public string Dir
        {
            get
            {
                // Stays "" when the pair matches none of the four, which happens only before a
                // valid direction has been set.
                string dirstr = "";
                // The non-short-circuit & gives the same result as && here. At most one of the
                // four tests can be true.
                if (si == 0 & co == 1) dirstr = "E";
                if (si == 1 & co == 0) dirstr = "N";
                if (si == 0 & co == -1) dirstr = "W";
                if (si == -1 & co == 0) dirstr = "S";

                return dirstr;
            }
            set
            {
                // The match is case-sensitive and there is no default branch, so null or any other
                // string leaves the previous orientation unchanged.
                switch (value)
                {
                    case ("E"):
                        si = 0;
                        co = 1;
                        break;
                    case ("N"):
                        si = 1;
                        co = 0;
                        break;
                    case ("W"):
                        si = 0;
                        co = -1;
                        break;
                    case ("S"):
                        si = -1;
                        co = 0;
                        break;
                }
            }
        }
        /// <summary>
        /// SF is stored as given, and transPin uses it in every coordinate.
        /// </summary>
        public int SF
        {
            get { return sf; }
            set { sf = value; }
        }
        /// <summary>
        /// Returns one coordinate of a pin, x when x is true and y otherwise. da is the offset
        /// along the element's axis and db the offset across it, both taken in the frame where the
        /// element faces E. When facing E the result is (X0+da, Y0-sf*db), so a positive db lies
        /// toward smaller y.
        /// </summary>
        int transPin(string pin, bool x)
        {
            // Both offsets start at 0, so a pin letter the type does not list, or an unrecognised
            // Typ, gives the origin (X0, Y0) rather than an error.
            int da = 0;
            int db = 0;
            // The match is case-sensitive, and a null Typ matches no case, which also gives the
            // origin.
            switch (Typ)
            {
                case "R":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 0;
                    }
                    break;
                case "C":
                    if (pin == "J")
                    {
                        da = -20;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 20;
                        db = 0;
                    }
                    break;
                case "L":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 0;
                    }
                    break;
                // La adds a centred third pin across the axis. Facing E with sf 1, L lands at (X0,
                // Y0+20).
                case "La":
                    if (pin == "J")
                    {
                        da = -60;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 60;
                        db = 0;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = -20;
                    }
                    break;
                // Laa splits that third pin into L and M, 20 either side of the centre on the same
                // side as La's L.
                case "Laa":
                    if (pin == "J")
                    {
                        da = -60;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 60;
                        db = 0;
                    }
                    if (pin == "L")
                    {
                        da = 20;
                        db = -20;
                    }
                    if (pin == "M")
                    {
                        da = -20;
                        db = -20;
                    }
                    break;
                case "U2":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 20;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 20;
                    }
                    if (pin == "L")
                    {
                        da = -40;
                        db = -20;
                    }
                    if (pin == "M")
                    {
                        da = 40;
                        db = -20;
                    }
                    break;
                case "KK":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 0;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = -20;
                    }
                    break;
                case "BK":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 20;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 20;
                    }
                    if (pin == "L")
                    {
                        da = -40;
                        db = -20;
                    }
                    if (pin == "M")
                    {
                        da = 40;
                        db = -20;
                    }
                    break;
                // For RG, ZA, VNA, VZ, DIP and GP, J sits on the origin and K and L sit 40 either
                // side across the axis. Facing E with sf 1, K is at Y0+40 and L at Y0-40, and a
                // negative sf swaps them.
                case "RG":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                // VRG, VRL and VZA keep only the two cross-axis pins at 40 either side. They have
                // no pin at the origin.
                case "VRG":
                    if (pin == "J")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "VRL":
                    if (pin == "J")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "VZA":
                    if (pin == "J")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "ZA":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "VNA":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "VZ":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "DIP":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "GP":
                    if (pin == "J")
                    {
                        da = 0;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 0;
                        db = -40;
                    }
                    if (pin == "L")
                    {
                        da = 0;
                        db = 40;
                    }
                    break;
                case "VM":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 0;
                    }
                    break;
                // U3 has six pins in a 2-by-3 grid. J and K are on the axis at ±40, L and M are 40
                // to the negative cross side, and N and O are 40 to the positive cross side.
                case "U3":
                    if (pin == "J")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "K")
                    {
                        da = 40;
                        db = 0;
                    }
                    if (pin == "L")
                    {
                        da = -40;
                        db = -40;
                    }
                    if (pin == "M")
                    {
                        da = 40;
                        db = -40;
                    }
                    if (pin == "N")
                    {
                        da = -40;
                        db = 40;
                    }
                    if (pin == "O")
                    {
                        da = 40;
                        db = 40;
                    }
                    break;
                // T and B share one table. J and L sit 20 forward and 40 either side, and K sits
                // 40 back on the axis, so none of the three pins is on the origin.
                case "T":
                case "B":
                    if (pin == "J")
                    {
                        da = 20;
                        db = 40;
                    }
                    if (pin == "K")
                    {
                        da = -40;
                        db = 0;
                    }
                    if (pin == "L")
                    {
                        da = 20;
                        db = -40;
                    }
                    break;
            }
            // Rotates (da, sf*db) by the orientation. For example, BK pin L (da -40, db -20)
            // facing S (si -1, co 0) with sf 1 gives x = X0 - (-20)(-1) = X0-20 and y = Y0 -
            // (-40)(-1) = Y0-40. For R facing N, pin J gives (X0, Y0+40).
            if (x)
                return X0 + da * co - sf * db * si;
            else
                return Y0 - sf * db * co - da * si;
        }
        /// <summary>
        /// The J to O properties only read and write the stored integers. They do not affect the
        /// computed coordinates.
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

        /// <summary>
        /// Each coordinate property calls transPin on every read, so it reflects the current Typ,
        /// X0, Y0, Dir and sf. Nothing is cached.
        /// </summary>
        public int XJ
        {
            get { return transPin("J", true); }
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

        public int XL
        {
            get
            {
                // This list is exactly the known types whose table has no L pin, and for them the
                // result is the literal 0 rather than X0. Unknown types reach transPin and get X0.
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "VM" | Typ == "VRG" | Typ == "VRL" | Typ == "VZA")
                    return 0;
                else
                    return transPin("L", true);
            }
        }

        public int YL
        {
            get
            {
                // Same type list as XL, returning 0 instead of the Y0 that transPin would give.
                if (Typ == "R" | Typ == "C" | Typ == "L" | Typ == "VM" | Typ == "VRG" | Typ == "VRL" | Typ == "VZA")
                    return 0;
                else
                    return transPin("L", false);
            }
        }

        public int XM
        {
            get
            {
                // The excluded list covers every known type except Laa, U2, BK and U3, the only
                // tables that define M. An unknown type falls through to transPin and gets X0.
                // Using || here and | in XL gives the same result.
                if (Typ == "R" || Typ == "C" || Typ == "L" || Typ == "RG" || Typ == "ZA" || Typ == "VNA" || Typ == "DIP" || Typ == "GP" || Typ == "VZ" || Typ == "KK" || Typ == "La" || Typ == "VM" || Typ == "VRG" || Typ == "VRL" || Typ == "VZA" || Typ == "VZ" || Typ == "T" || Typ == "B")
                    return 0;
                else
                    return transPin("M", true);
            }
        }

        public int YM
        {
            get
            {
                // Same list as XM. Only Laa, U2, BK, U3 and unknown types reach transPin.
                if (Typ == "R" || Typ == "C" || Typ == "L" || Typ == "RG" || Typ == "ZA" || Typ == "VNA" || Typ == "DIP" || Typ == "GP" || Typ == "VZ" || Typ == "KK" || Typ == "La" || Typ == "VM" || Typ == "VRG" || Typ == "VRL" || Typ == "VZA" || Typ == "VZ" || Typ == "T" || Typ == "B")
                    return 0;
                else
                    return transPin("M", false);
            }
        }

        public int XN
        {
            get
            {
                // N exists only in the U3 table. Every other type, including an unknown one, gets
                // 0 here instead of the origin.
                if (Typ == "U3")
                    return transPin("N", true);
                else
                    return 0;
            }
        }

        public int YN
        {
            get
            {
                if (Typ == "U3")
                    return transPin("N", false);
                else
                    return 0;
            }
        }

        public int XO
        {
            get
            {
                // O also exists only for U3. Facing E with sf 1, it lands at (X0+40, Y0-40).
                if (Typ == "U3")
                    return transPin("O", true);
                else
                    return 0;
            }
        }

        public int YO
        {
            get
            {
                if (Typ == "U3")
                    return transPin("O", false);
                else
                    return 0;
            }
        }

        public string Comment
        {
            get { return cm; }
            set { cm = value; }
        }

        /// <summary>
        /// The getter hands out the list held by this device, so changes made by a caller show up
        /// here. The setter replaces that reference directly and accepts null.
        /// </summary>
        public IList<CParameter> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }
    }
}
