/*
 * Models a transmission line by its admittance parameters and searches for the line length, then
 * the stub length, that match a load to a resistance. initTrans stores the line's data in static
 * fields and steps the static length lt by dl. At each step it calls calcYPrm, which turns lt into
 * y-parameters that the loop combines with the load. Because all state is static, each call starts
 * from what the last one left.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace WindowsFormsApplication1
{
    public static class CKabel
    {
        private static double z;

        private static double vk;

        private static double g11;

        private static double b11;

        private static double g12;

        private static double b12;

        private static double g21;

        private static double b21;

        private static double g22;

        private static double b22;

        private static double ga;

        private static double ba;

        private static double g;

        private static double b;

        private static double lt;

        private static double GE;

        private static double BE;

        private static double dl;

        private static DriveInfo drv;

        public static int x0;

        public static int y0;

        /// <summary>
        /// dl is the step of every length search, and x0 and y0 are the origin for the wire
        /// coordinates in initTrans.
        /// </summary>
        static CKabel()
        {
            dl = 0.00001d;
            x0 = 100;
            y0 = 45;
            drv = new DriveInfo(AppDomain.CurrentDomain.BaseDirectory.Substring(0, 1));
        }
        /// <summary>
        /// With y = e^att and delt as the phase length, re + j im equals 2 sinh(gamma l) and y1 + j
        /// y2 equals 2 cosh(gamma l). This gives y11 = coth/z and y12 = -1/(z sinh), and the factor
        /// 1000 turns ohms into millisiemens. Because the line is symmetric, y22 = y11 and y21 =
        /// y12.
        /// </summary>
        private static void calcYPrm(double f, double alpha)
        {
            double att = lt * alpha * 0.115d;
            // f*1000 is 2 pi times the frequency in MHz, so delt = 2 pi fMHz lt/(300 vk) is the
            // phase in radians.
            double delt = 1000d * f * lt / 300d / vk;
            double y = Math.Exp(att);
            double cos_delt = Math.Cos(delt);
            double sin_delt = Math.Sin(delt);
            double re = (y * cos_delt) - (cos_delt / y);
            double im = (y * sin_delt) + (sin_delt / y);
            double y1 = (y * cos_delt) + (cos_delt / y);
            double y2 = (y * sin_delt) - (sin_delt / y);
            double d1 = 1000d / (re * re + im * im) / z;
            g11 = d1 * ((re * y1) + (im * y2));
            b11 = d1 * ((re * y2) - (y1 * im));
            g12 = -2d * d1 * re;
            b12 = 2d * d1 * im;
            g21 = g12;
            b21 = b12;
            g22 = g11;
            b22 = b11;
        }
        /// <summary>
        /// Searches line length from the current lt until the input resistance equals RG within
        /// 0.01 or passes it, then finds a stub cancelling the remaining susceptance. lt is static
        /// and is not reset, so each call continues from the last length. Where the line reaches
        /// no RG within half a wavelength, it stops there and searches no stub.
        /// </summary>
        public static void initTrans(double f, double RG, double RA, double XA, double _z, double _v, double _a)
        {
            z = _z;
            vk = _v;
            double a = _a;
            double fMHz = (f * 1000d) / 2d / Math.PI;
            // Loss grows with the square root of frequency, referenced to the value given for 10
            // MHz.
            a = a * Math.Sqrt(fMHz / 10d);
            double za2 = RA * RA + XA * XA;
            double gl = RA / za2;
            double bl = -XA / za2;
            double nn;
            double dr = 0d, dr0;
            // 0.3 pi vk / f is half the wavelength 300 vk / fMHz.
            double lmax = lt + 0.3d * Math.PI * vk / f;
            do
            {
                calcYPrm(f, a);
                // Input admittance Y11 - Y12 Y21/(Y22 + YL), where g + jb is Y12 Y21 and ga + j ba
                // is Y22 + YL.
                g = g12 * g21 - b12 * b21;
                b = g12 * b21 + g21 * b12;
                ga = g22 + gl;
                ba = b22 + bl;
                nn = ga * ga + ba * ba;
                GE = g11 - (g * ga + b * ba) / nn;
                BE = b11 - (b * ga - g * ba) / nn;
                lt += dl;
                dr0 = dr;
                dr = RG - 1d / GE;
            }
            while (Math.Abs(dr * 1000d) > 0.01d && dr * dr0 >= 0d && lt < lmax);
            if (lt >= lmax) return;
            double re = 1d / GE * 1000d;
            double xe = -1d / BE * 1000d;
            var wire1 = new CWire();
            wire1.X1 = x0 + 60;
            wire1.Y1 = y0 + 20;
            wire1.X2 = x0 + 60;
            wire1.Y2 = y0 + 80;
            BE = Math.Round(BE, 4);
            if (BE != 0d)
            {
                // A negative susceptance calls for an open stub, where bs is the imaginary part of
                // Y11 - Y12 Y21/Y22. Both stub searches restart lt at 0.01, so lt ends as the stub
                // length.
                if (BE < 0d)
                {
                    double bs = 0d;
                    lt = 0.01d;
                    dr = 0d;
                    do
                    {
                        calcYPrm(f, a);
                        g = g12 * g21 - b12 * b21;
                        b = g12 * b21 + g21 * b12;
                        nn = g22 * g22 + b22 * b22;
                        bs = b11 - (b * g22 - g * b22) / nn;
                        lt += dl;
                        dr0 = dr;
                        dr = 1d / BE + 1d / bs;
                    }
                    while (Math.Abs(dr * 1000d) > 0.001d && dr * dr0 >= 0d);
                }
                // A positive susceptance calls for a shorted stub, whose input susceptance is b11
                // alone.
                if (BE > 0d)
                {
                    double bs = 0d;
                    lt = 0.01d;
                    dr = 0d;
                    do
                    {
                        calcYPrm(f, a);
                        bs = b11;
                        lt += dl;
                        dr0 = dr;
                        dr = 1d / BE + 1d / bs;
                    }
                    while (Math.Abs(dr * 1000d) > 0.001d && dr * dr0 >= 0d);
                    var wire2 = new CWire();
                    wire2.X1 = x0;
                    wire2.Y1 = y0 + 120;
                    wire2.X2 = x0 + 60;
                    wire2.Y2 = y0 + 80;
                }
            }
        }
    }
}
