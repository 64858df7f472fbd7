/*
 * Designs a three-element matching network for the circuit in circ and appends it as parts and
 * wires. initCollins reads the generator resistance and the load, sets the loaded Q QB to the
 * lowest possible value plus ix, and calls calcCollins. calcCollins derives two shunt reactances
 * and a series inductor from QB and adds them at x = 160, between x = 160 and 240, and at x = 240.
 */
using System;
using DipolCalculator;

namespace WindowsFormsApplication1
{
    public static class CCollins
    {
        private static double f, RG, RE, XE, RE_, XE_, QBmax = 25;
        private static double XC1, XC2, XL, XC2_;
        private static CCircuit circ;
        private static double QBmin, QB;

        private static void readInputs() {
            f = Convert.ToDouble(circ.FM) / 1000 * 2 * Math.PI;
            for (int i = 0; i < circ.Devices.Count; i++)
            {
                CDevice dev = circ.Devices[i];
                // With several RG devices the last one wins; with none, RG keeps its value from an
                // earlier call.
                if (dev.Typ == "RG") RG = dev.Parameters[0].PValue / 1000;
            }
            RE = Convert.ToDouble(circ.RE) / 1000;
            XE = Convert.ToDouble(circ.XE) / 1000;
            // RE_ and XE_ are the parallel equivalents of the series load RE + jXE. With XE = 0,
            // XE_ is infinite, but it is then not used.
            RE_ = (RE * RE + XE * XE) / RE;
            XE_ = (RE * RE + XE * XE) / XE;
        }

        public static double initCollins(CCircuit c, int ix)
        {
            circ = c;
            readInputs();
            // QBmin is sqrt(larger/smaller - 1) of RG and RE_. Example: RG = 0.05 and RE_ = 0.2
            // give sqrt(3) ≈ 1.73, and ix = 2 then gives QB ≈ 3.73.
            if (RG > RE_) QBmin = Math.Sqrt(RG / RE_ - 1);  else QBmin = Math.Sqrt(RE_ / RG - 1);
            QB = QBmin + ix; 
            if (QB > QBmax) {
                QB = QBmin;
                ix = 0;
            }
            calcCollins(circ);
            return QB;
        }

        public static void calcCollins(CCircuit c)
        {
            circ = c;
            readInputs();
            double parhelp;

            // Filterelemente 
            if (RG >= RE_)
            {
                XC1 = -RG / QB;
                parhelp = (RG / RE_) / (QB * QB + 1 - RG / RE_);
                XC2_ = -RE_ * Math.Sqrt(parhelp);
            }
            else
            {
                XC2_ = -RE_ / QB;
                parhelp = (RE_ / RG) / (QB * QB + 1 - RE_ / RG);
                XC1 = -RG * Math.Sqrt(parhelp);
            }
            // Each term 1/(X/R² + 1/X) is the series reactance of R in parallel with jX, so XL
            // cancels the series-equivalent reactance of both shunt sections.
            XL = -1/(XC1 / RG / RG + 1 / XC1) - 1 / (XC2_ / RE_ / RE_ + 1 / XC2_);
            // For a reactive load, XC2 is chosen so that XC2 in parallel with XE_ gives XC2_, from
            // 1/XC2 = 1/XC2_ - 1/XE_.
            if (XE == 0) {
                XC2 = XC2_;
            } else {
                XC2 = XE_/(XE_/XC2_ - 1);
            }

            // Each call appends to circ and removes nothing. Facing S, the capacitor's pins are at
            // y = 100 and 140, which the two wires join to y = 80 and 160.
            CDevice dev = new CDevice();
            dev.X0 = 160;
            dev.Y0 = 120;
            dev.Typ = "C";
            dev.Dir = "S";
            CParameter param = new CParameter();
            param.PName = "C(pF)";
            param.PValue = Convert.ToSingle(-1 / XC1 / f);
            dev.Parameters.Add(param);
            circ.Devices.Add(dev);
            CWire wire = new CWire();
            wire.X1 = 160;
            wire.Y1 = 80;
            wire.X2 = 160;
            wire.Y2 = 100;
            circ.Wires.Add(wire);
            wire = new CWire();
            wire.X1 = 160;
            wire.Y1 = 140;
            wire.X2 = 160;
            wire.Y2 = 160;
            circ.Wires.Add(wire);

            // Facing E with pins at ±40, the inductor spans x = 160 to 240 on y = 80.
            dev = new CDevice();
            dev.X0 = 200;
            dev.Y0 = 80;
            dev.Typ = "L";
            dev.Dir = "E";
            param = new CParameter();
            param.PName = "L(µH)";
            param.PValue = Convert.ToSingle(XL / f);
            dev.Parameters.Add(param);
            param = new CParameter();
            param.PName = "QL";
            param.PValue = 150;
            dev.Parameters.Add(param);
            circ.Devices.Add(dev);

            dev = new CDevice();
            dev.X0 = 240;
            dev.Y0 = 120;
            dev.Dir = "S";
            // A NaN XC2 passes neither test, so the part is added with no type. An inductor here
            // gets no vertical wires.
            if (XC2 < 0) {
                dev.Typ = "C";
                param = new CParameter();
                param.PName = "C(pF)";
                param.PValue = Convert.ToSingle(-1 / XC2 / f);
                dev.Parameters.Add(param);
                wire = new CWire();
                wire.X1 = 240;
                wire.Y1 = 80;
                wire.X2 = 240;
                wire.Y2 = 100;
                circ.Wires.Add(wire);
                wire = new CWire();
                wire.X1 = 240;
                wire.Y1 = 140;
                wire.X2 = 240;
                wire.Y2 = 160;
                circ.Wires.Add(wire);
            } else if (XC2 >= 0) {
                dev.Typ = "L";
                param = new CParameter();
                param.PName = "L(µH)";
                param.PValue = Convert.ToSingle(XC2 / f);
                dev.Parameters.Add(param);
                param = new CParameter();
                param.PName = "QL";
                param.PValue = 1000;
                dev.Parameters.Add(param);
            }
            circ.Devices.Add(dev);

            wire = new CWire();
            wire.X1 = 80;
            wire.Y1 = 80;
            wire.X2 = 160;
            wire.Y2 = 80;
            circ.Wires.Add(wire);
            wire = new CWire();
            wire.X1 = 240;
            wire.Y1 = 80;
            wire.X2 = 480;
            wire.Y2 = 80;
            circ.Wires.Add(wire);

        }

    }
}
