/*
 * Computes the two element values of a two-element network that matches a load RE + jXE to a
 * generator resistance RG, and then draws a chosen solution into a circuit as devices and wires.
 * There are two layouts, series element first (S fields, setSSK) and shunt element first (P
 * fields, setPSK), and each has two solutions from the two roots of a quadratic, picked later by
 * var 1 or 2. calcBW must run first, because it fills the static fields that the set methods only
 * read; that state is shared by all calls and all circuits. Every stored value is signed: positive
 * is an inductance in µH, negative a capacitance in pF with its sign flipped, and zero means no
 * element.
 */
using System;
using DipolCalculator;

namespace WindowsFormsApplication1
{
    public static class CBW
    {
        /// <summary>
        /// Angular frequency, generator resistance and load impedance, all divided by 1000 in
        /// calcBW so that the unit conversions below come out in µH and pF.
        /// </summary>
        private static double f, RG, RE, XE;
        /// <summary>
        /// Results of calcBW, read by setSSK (SX*) and setPSK (PX*); the last letter before the
        /// digit marks the series (S) or shunt (P) element, and the digit is the root.
        /// </summary>
        private static double SXS1, SXS2, SXP1, SXP2, PXP1, PXP2, PXS1, PXS2;
        private static CCircuit circ;

        /// <summary>
        /// Reads FM, RE, XE and the RG device from c, then solves both layouts and stores the
        /// rounded, signed element values in the static fields.
        /// </summary>
        public static void calcBW(CCircuit c)
        {
            circ = c;
            // With FM in MHz and impedances in ohms, X/f gives µH and 1/(f·X) gives pF, because f
            // is ω·1e-9 and every reactance is scaled by 1e-3.
            f = Convert.ToDouble(circ.FM) / 1000 * 2 * Math.PI;
            for (int i = 0; i < circ.Devices.Count; i++)
            {
                CDevice dev = circ.Devices[i];
                // The last device of type RG wins; if there is none, RG keeps its value from an
                // earlier call, or 0 on the first call.
                if (dev.Typ == "RG") RG = dev.Parameters[0].PValue / 1000;
            }
            RE = Convert.ToDouble(circ.RE) / 1000;
            XE = Convert.ToDouble(circ.XE) / 1000;

            // Serienschwingkreis
            double XL1 = 0, XL2 = 0, XC1= 0, XC2 = 0;
            // The XL roots of XL² + b·XL + q = 0 become this layout's shunt value (SXP), and XC
            // becomes its series value (SXS).
            double b = 2 * RG * XE / (RG - RE);
            double q = RG * (RE * RE + XE * XE) / (RG - RE);
            // A negative discriminant leaves all four reactances at their initial 0, so neither
            // element is drawn for this layout.
            if ((b * b / 4 - q) >= 0) {
                XL1 = -b / 2 + Math.Sqrt(b * b / 4 - q);
                XL2 = -b / 2 - Math.Sqrt(b * b / 4 - q);
                XC1 = - XL1 * (RE * RE + XL1 * XE + XE * XE) / (RE * RE + XL1 * XL1 + 2 * XL1 * XE + XE * XE);
                XC2 = - XL2 * (RE * RE + XL2 * XE + XE * XE) / (RE * RE + XL2 * XL2 + 2 * XL2 * XE + XE * XE);
            }
            // Example: XC1 = 0.1 (100 Ω) at FM 50 gives f ≈ 0.3142 and 0.32 µH, while XC1 = -0.1
            // gives 1/0.3142/-0.1 ≈ -31.8, that is 31.8 pF.
            if (XC1 >= 0) SXS1 = Math.Round(XC1 / f , 2); else SXS1 = Math.Round(1/f/XC1 , 1);
            if (XL1 >= 0) SXP1 = Math.Round(XL1 / f, 2); else SXP1 = Math.Round(1 / f / XL1, 1);
            if (XC2 >= 0) SXS2 = Math.Round(XC2 / f , 2); else SXS2 = Math.Round(1/f/XC2 , 1);
            if (XL2 >= 0) SXP2 = Math.Round(XL2 / f , 2); else SXP2 = Math.Round(1/f/XL2 , 1);

            // Parallelschwingkreis
            b = 2 * XE;
            // This reduces to (XL + XE)² = RE·(RG − RE), so real roots exist only when RG ≥ RE; XL
            // is the series reactance.
            q = XE * XE + RE * RE - RE * RG;
			if ((b * b / 4 - q) >= 0) {
				XL1 = -b / 2 + Math.Sqrt(b * b / 4 - q);
                XL2 = -b / 2 - Math.Sqrt(b * b / 4 - q);
                // The shunt reactance cancels the susceptance left after the series element, and
                // the real part then equals 1/RG.
                XC1 = -(RE * RE + XL1 * XL1 + 2 * XL1 * XE + XE * XE)/(XL1 + XE);
                XC2 = -(RE * RE + XL2 * XL2 + 2 * XL2 * XE + XE * XE) / (XL2 + XE);
			} else {
	            // Resetting is required, because XL1..XC2 still hold the results from the series
	            // layout and would otherwise leak into the P fields.
	            XL1 = 0;
	            XL2 = 0;
				XC1 = 0;
				XC2 = 0;
			}        
            if (XC1 >= 0) PXP1 = Math.Round(XC1 / f , 2); else PXP1 = Math.Round(1/f/XC1 , 1);
            if (XL1 >= 0) PXS1 = Math.Round(XL1 / f , 2); else PXS1 = Math.Round(1/f/XL1 , 1);
            if (XC2 >= 0) PXP2 = Math.Round(XC2 / f , 2); else PXP2 = Math.Round(1/f/XC2 , 1);
            if (XL2 >= 0) PXS2 = Math.Round(XL2 / f , 2); else PXS2 = Math.Round(1/f/XL2 , 1);

        }

        /// <summary>
        /// Appends the series-first network to c: a horizontal series element at (220,80) on the
        /// top line and a shunt element at (260,120) pointing south. var 2 picks the second root,
        /// and any other value picks the first.
        /// </summary>
        private static void setSSK(CCircuit c, int var)
        {
            circ = c;
            double XS = SXS1;
            double XP = SXP1;
            if (var == 2) {
                XS = SXS2;
                XP = SXP2;
            }

            CDevice dev1 = new CDevice();
            dev1.X0 = 220;
            dev1.Y0 = 80;
            dev1.Dir = "E";
            CParameter param;
            CWire wire1, wire2;
            // Wire ends differ per part so that they meet the body ends: an inductor spans x
            // 180–260, a capacitor x 200–240.
            if (XS > 0) {
                dev1.Typ = "L";
                param = new CParameter();
                param.PName = "L(µH)";
                param.PValue = Convert.ToSingle(XS);
                dev1.Parameters.Add(param);
                param = new CParameter();
                param.PName = "QL";
                // Inductors always get QL 1000 as their second parameter.
                param.PValue = 1000;
                dev1.Parameters.Add(param);               
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 180;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 260;
                wire2.Y1 = 80;
                wire2.X2 = 480;
                wire2.Y2 = 80;
                circ.Wires.Add(wire2);
            }
            else if (XS < 0)
            {
                dev1.Typ = "C";
                param = new CParameter();
                param.PName = "C(pF)";
                param.PValue = Convert.ToSingle(-XS);
                dev1.Parameters.Add(param);
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 200;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 240;
                wire2.Y1 = 80;
                wire2.X2 = 480;
                wire2.Y2 = 80;
                circ.Wires.Add(wire2);
            }
            // A zero series value leaves no device, only one straight wire from x 80 to 480.
            if (XS != 0) circ.Devices.Add(dev1);          
            else
            {
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 480;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
            }

            CDevice dev2 = new CDevice();
            dev2.X0 = 260;
            dev2.Y0 = 120;
            dev2.Dir = "S";
            if (XP > 0) {
                dev2.Typ = "L";
                param = new CParameter();
                param.PName = "L(µH)";
                param.PValue = Convert.ToSingle(XP);
                dev2.Parameters.Add(param);
                param = new CParameter();
                param.PName = "QL";
                param.PValue = 1000;
                dev2.Parameters.Add(param);
            }
            else if (XP <= 0)
            {
                dev2.Typ = "C";
                param = new CParameter();
                param.PName = "C(pF)";
                param.PValue = Convert.ToSingle(-XP);
                dev2.Parameters.Add(param);
                // Stubs join the top line (y 80) to the capacitor body (y 100–140) and continue
                // down to y 160; the inductor branch draws no stubs.
                wire1 = new CWire();
                wire1.X1 = 260;
                wire1.Y1 = 80;
                wire1.X2 = 260;
                wire1.Y2 = 100;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 260;
                wire2.Y1 = 140;
                wire2.X2 = 260;
                wire2.Y2 = 160;
                circ.Wires.Add(wire2);
            }
            if (XP != 0) circ.Devices.Add(dev2);

        }

        public static void setSSK1(CCircuit c)
        {
            setSSK(c, 1);
        }

        public static void setSSK2(CCircuit c)
        {
            setSSK(c, 2);
        }

        /// <summary>
        /// Appends the shunt-first network to c: a shunt element at (260,120) pointing north, then
        /// a series element at (300,80). var works as in setSSK.
        /// </summary>
        private static void setPSK(CCircuit c, int var)
        {
            circ = c;
            double XP = PXP1;
            double XS = PXS1;
            if (var == 2) {
                XP= PXP2;
                XS = PXS2;
            }
            
            CDevice dev1 = new CDevice();
            dev1.X0 = 260;
            dev1.Y0 = 120;
            dev1.Dir = "N";
            CParameter param;
            CWire wire1, wire2, wire3;
            // The wire from x 80 to 260 is drawn in both shunt branches; only the capacitor branch
            // adds the vertical stubs.
            if (XP > 0) {
                dev1.Typ = "L";
                param = new CParameter();
                param.PName = "L(µH)";
                param.PValue = Convert.ToSingle(XP);
                dev1.Parameters.Add(param);
                param = new CParameter();
                param.PName = "QL";
                param.PValue = 1000;
                dev1.Parameters.Add(param);
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 260;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
            }
            else if (XP <= 0)
            {
                dev1.Typ = "C";
                param = new CParameter();
                param.PName = "C(pF)";
                param.PValue = Convert.ToSingle(-XP);
                dev1.Parameters.Add(param);
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 260;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 260;
                wire2.Y1 = 80;
                wire2.X2 = 260;
                wire2.Y2 = 100;
                circ.Wires.Add(wire2);
                wire3 = new CWire();
                wire3.X1 = 260;
                wire3.Y1 = 140;
                wire3.X2 = 260;
                wire3.Y2 = 160;
                circ.Wires.Add(wire3);
            }
            if (XP != 0) circ.Devices.Add(dev1);

            CDevice dev2 = new CDevice();
            dev2.X0 = 300;
            dev2.Y0 = 80;
            dev2.Dir = "E";
            if (XS >= 0) {
                dev2.Typ = "L";
                param = new CParameter();
                param.PName = "L(µH)";
                param.PValue = Convert.ToSingle(XS);
                dev2.Parameters.Add(param);
                param = new CParameter();
                param.PName = "QL";
                param.PValue = 1000;
                dev2.Parameters.Add(param);
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 260;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 340;
                wire2.Y1 = 80;
                wire2.X2 = 480;
                wire2.Y2 = 80;
                circ.Wires.Add(wire2);
            }
            else if (XS < 0)
            {
                dev2.Typ = "C";
                param = new CParameter();
                param.PName = "C(pF)";
                param.PValue = Convert.ToSingle(-XS);
                dev2.Parameters.Add(param);
                wire1 = new CWire();
                wire1.X1 = 80;
                wire1.Y1 = 80;
                wire1.X2 = 280;
                wire1.Y2 = 80;
                circ.Wires.Add(wire1);
                wire2 = new CWire();
                wire2.X1 = 320;
                wire2.Y1 = 80;
                wire2.X2 = 480;
                wire2.Y2 = 80;
                circ.Wires.Add(wire2);
            }
            if (XS != 0) circ.Devices.Add(dev2);
            else
            {
                // The bridge from x 260 to 340 closes the gap that the missing series element
                // leaves.
                wire3 = new CWire();
                wire3.X1 = 260;
                wire3.Y1 = 80;
                wire3.X2 = 340;
                wire3.Y2 = 80;
                circ.Wires.Add(wire3);
            }

        }

        public static void setPSK1(CCircuit c)
        {
            setPSK(c, 1);
        }

        public static void setPSK2(CCircuit c)
        {
            setPSK(c, 2);
        }

    }
}
