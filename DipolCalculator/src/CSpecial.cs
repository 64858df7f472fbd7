/*
 * Holds a 2x2 matrix as g (real) and b (imaginary) parts. setCable fills it for a lossy line, and
 * getZA reads it to turn a termination RG into the impedance seen through the line. setCable must
 * run first: with every field at zero, getZA returns NaN.
 */
using System;

namespace DipolCalculator
{
    public static class CSpecial
    {
        
        //Korrektur durch 2x2-Parameter

        private static double g11, g12, g21, g22;
        private static double b11, b12, b21, b22;

        public static void setCable (double f, double z, double l, // GHz, Ohm, m
                                     double eps_r, double alpha_db) // -, dB/100m
        {
            // Zero length is modelled as a near-direct link with entries ±1e7. Traced through
            // getZA with RG = 50: n ≈ 9999980, A ≈ -20 and B = 0, so the result is about [50, 0],
            // the termination itself.
            if (l == 0.0)
            {
                g11 = 1e7;
                g12 = -g11;
                g21 = -g11;
                g22 = g11;
                b11 = 0.0;
                b12 = 0.0;
                b21 = 0.0;
                b22 = 0.0;
            }
            else
            {
                double w = f * 2.0 * Math.PI / 1000.0;
                double a = l * alpha_db * 0.115;
                double el = 1000.0 * w * l / 300.0 / eps_r;
                double ee = Math.Exp(a);
                double C = Math.Cos(el);
                double S = Math.Sin(el);
                double X = ee * C - C / ee;
                double Y = ee * S + S / ee;
                double U = ee * C + C / ee;
                double V = ee * S - S / ee;
                double F = 1000.0 / (X * X + Y * Y)/z;
                g11 = F * (X * U + Y * V);
                b11 = F * (X * V - U * Y);
                g12 = -2.0 * F * X;
                b12 = 2.0 * F * Y;
                g21 = g12;
                b21 = b12;
                g22 = g11;
                b22 = b11;
            }
        }

        /// <summary>
        /// 1000/RG puts the termination on the matrix's admittance scale. A + jB is then inverted
        /// back to an impedance, and both parts are negated.
        /// </summary>
        public static double[] getZA(double RG)
        {
            double d = g12 * g21 - b12 * b21;
            double z = g12 * b21 + g21 * b12;
            double n = (g11 - 1000.0 / RG);
            double m = b11;
            double l = n * n + m * m;
            double A = g22 - (d * n + z * m) / l;
            double B = b22 - (z * n - d * m) / l;
            double rza = 1000.0 * A / (A * A + B * B);
            double xza = -1000.0 * B / (A * A + B * B);
            double[] rval = new Double[2];
            rval[0] = -rza;
            rval[1] = -xza;
            return rval;
        }

    }
}
