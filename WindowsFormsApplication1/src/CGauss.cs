/*
 * Computes the power gain of a two-port placed between two series reactances, and the standing
 * wave ratio of an impedance against a reference. getVp copies the two-port's admittance
 * parameters into static fields, builds a nodal matrix with fillKLM, reduces it with gauss, and
 * reads the voltage gain from getVuRe and getVuIm. These steps must run in that order, because
 * each one reads the fields the previous one wrote. All matrices and parameters are static and
 * persist between calls, and gauss overwrites the g and b fields with the reduced network.
 */
using System;
namespace WindowsFormsApplication1
{
    public static class CGauss
    {
        private static double[,] G;
        private static double[,] B;
        private static double g11;
        private static double b11;
        private static double g12;
        private static double b12;
        private static double g21;
        private static double b21;
        private static double g22;
        private static double b22;
        private static int[] P;
        private static int inp;
        private static int inM;
        private static int outp;
        private static int outM;
        private static int A = 5;
        private static int in1 = 1;
        private static int in2 = 5;
        private static int out1 = 4;
        private static int out2 = 5;
        private static double p1 = 1E-12d;
        // A zero reactance is a short; it is entered as this reactance.
        private static double xKurz = 1E-9d;
        /// <summary>
        /// Returns power into ra over the power available from a source of resistance re. Load
        /// power is |V|^2/ra and available power is |Vs|^2/(4 re), so the gain is |Vu|^2 times 4
        /// re/ra.
        /// </summary>
        public static double getVp(double re, double xe, double ra, double xa, double g11_, double b11_, double g12_, double b12_, double g21_, double b21_, double g22_, double b22_)
        {
            g11 = g11_;
            b11 = b11_;
            g12 = g12_;
            b12 = b12_;
            g21 = g21_;
            b21 = b21_;
            g22 = g22_;
            b22 = b22_;
            redimKLM();
            fillKLM(xe, xa);
            gauss();
            double vuRe = getVuRe(re, ra);
            double vuIm = getVuIm(re, ra);
            return (vuRe * vuRe + vuIm * vuIm) * 4d * re / ra;
        }
        public static double getSWR50(double re, double xe)
        {
            // The reference 0.05 stands for the 50 of the method name, so re and xe are read in
            // the unit in which 50 ohm is 0.05.
            double zw = 0.05d;
            double rn = re - zw;
            double rz = re + zw;
            // Both SWR methods compute (Z+Zw)/(Z-Zw) by hand: the denominator is |Z-Zw|^2, so the
            // ratio is the reciprocal of the reflection factor.
            double e = (rn * rz + xe * xe) / (rn * rn + xe * xe);
            double f = (xe * rz - rn * xe) / (rn * rn + xe * xe);
            double rfInv = Math.Sqrt(e * e + f * f);
            // rfInv is the inverse of |rho|, so -(1+rfInv)/(1-rfInv) equals (1+|rho|)/(1-|rho|).
            // Example: 100 ohm on 50 gives |rho| 1/3, rfInv 3, result 2.
            return -(1d + rfInv) / (1d - rfInv);
        }
        /// <summary>
        /// Same formula as getSWR50, with the reference zw passed in. Example: zw 50, ra 50, xa 50
        /// gives rn 0, rz 100, e 1, f 2, rfInv about 2.236, and a result of about 2.618.
        /// </summary>
        public static double getSWR_Ant(double zw, double ra, double xa)
        {
            double rn = ra - zw;
            double rz = ra + zw;
            double e = (rn * rz + xa * xa) / (rn * rn + xa * xa);
            double f = (xa * rz - rn * xa) / (rn * rn + xa * xa);
            double rfInv = Math.Sqrt(e * e + f * f);
            return -(1d + rfInv) / (1d - rfInv);
        }
        private static void redimKLM()
        {
            // Indices run from 1 to A, and row and column 0 stay unused.
            G = new double[A + 1, A + 1];
            B = new double[A + 1, A + 1];
        }
        private static void clearKLM()
        {
            for (int i = 0; i <= A; i++)
            {
                for (int j = 0; j <= A; j++)
                {
                    G[i, j] = 0d;
                    B[i, j] = 0d;
                }
            }
        }
        /// <summary>
        /// Node 1 is the source side, the two-port's ports are nodes 2 and 3, and node 4 is the
        /// load side. Node 5 gets no entries and is the minus terminal both reduced ports share.
        /// </summary>
        private static void fillKLM(double Xe, double Xa)
        {
            clearKLM();
            // Xe is a series reactance between nodes 1 and 2 stamped as susceptance -1/X; zero Xe
            // or Xa is entered as xKurz.
            if (Xe == 0) Xe = xKurz;
            if (Xa == 0) Xa = xKurz;
            B[1, 1] -= 1d / Xe;
            B[2, 2] -= 1d / Xe;
            B[1, 2] += 1d / Xe;
            B[2, 1] += 1d / Xe;
            G[2, 2] += g11;
            G[2, 3] += g12;
            G[3, 2] += g21;
            G[3, 3] += g22;
            B[2, 2] += b11;
            B[2, 3] += b12;
            B[3, 2] += b21;
            B[3, 3] += b22;
            B[3, 3] -= 1d / Xa;
            B[4, 4] -= 1d / Xa;
            B[3, 4] += 1d / Xa;
            B[4, 3] += 1d / Xa;
        }
        /// <summary>
        /// Adds row outp into row outM, then column outp into column outM; gauss calls it only when
        /// inM and outM differ.
        /// </summary>
        private static void transKLM()
        {
            for (int j = 1; j <= A; j++)
            {
                G[outM, j] = G[outM, j] + G[outp, j];
                B[outM, j] = B[outM, j] + B[outp, j];
            }
            for (int j = 1; j <= A; j++)
            {
                G[j, outM] = G[j, outM] + G[j, outp];
                B[j, outM] = B[j, outM] + B[j, outp];
            }
        }
        /// <summary>
        /// Sets P[1] to inp, P[2] to outp and P[A] to inM, and fills positions 3 to A-1 with the
        /// other node numbers in ascending order. With inp 1, outp 4 and inM 5, this gives P = 1,
        /// 4, 2, 3, 5.
        /// </summary>
        private static void setPivot()
        {
            int k = 0;
            try
            {
                P = new int[A + 1];
                P[1] = inp;
                P[2] = outp;
                P[A] = inM;
                for (int i = 3; i < A; i++)
                {
                    do
                    {
                        k++;
                    }
                    while (k == inp | k == outp | k == inM);
                    P[i] = k;
                }
            }
            catch
            {
            }
        }
        private static void gauss()
        {
            // Whichever input terminal is also an output terminal becomes the shared minus node.
            // Here in2 and out2 are both 5, so the last branch sets inp 1, outp 4 and inM = outM =
            // 5.
            inp = in1;
            inM = in2;
            outp = out1;
            outM = out2;
            if (in1 == out1)
            {
                inM = in1;
                inp = in2;
                outp = out2;
                outM = out1;
            }
            if (in1 == out2)
            {
                inM = in1;
                inp = in2;
                outp = out1;
                outM = out2;
            }
            if (in2 == out1)
            {
                inM = in2;
                inp = in1;
                outp = out2;
                outM = out1;
            }
            if (in2 == out2)
            {
                inM = in2;
                inp = in1;
                outp = out1;
                outM = out2;
            }
            setPivot();
            if (inM != outM)
            {
                transKLM();
            }
            // Removes the nodes at positions 3 to A-1, starting from the back. Each pass moves the
            // node with the largest |Yii|^2 among P[3..k] to position k and removes it from every
            // entry within positions 1 to k-1.
            for (int k = A - 1; k >= 3; k--)
            {
                int m = 3;
                for (int l = 4; l <= k; l++)
                {
                    int pm = P[m];
                    int pl = P[l];
                    if (G[pm, pm] * G[pm, pm] + B[pm, pm] * B[pm, pm] < G[pl, pl] * G[pl, pl] + B[pl, pl] * B[pl, pl])
                    {
                        m = l;
                    }
                }
                int i = P[m];
                P[m] = P[k];
                P[k] = i;
                double temp = G[i, i] * G[i, i] + B[i, i] * B[i, i];
                // A diagonal with |Yii|^2 below p1 ends the elimination, and any node not yet
                // removed stays in the matrix.
                if (temp < p1)
                {
                    break;
                }
                temp = 1d / temp;
                for (int l = 1; l <= k - 1; l++)
                {
                    int j = P[l];
                    for (int n = 1; n <= k - 1; n++)
                    {
                        int r = P[n];
                        // sk + j sb is Y_ji Y_ir. Multiplying by the conjugate of Y_ii and by temp
                        // = 1/|Y_ii|^2 divides by Y_ii, which gives Y_jr -= Y_ji Y_ir / Y_ii.
                        double sk = G[j, i] * G[i, r] - B[j, i] * B[i, r];
                        double sb = G[j, i] * B[i, r] + B[j, i] * G[i, r];
                        G[j, r] -= ((sk * G[i, i]) + (sb * B[i, i])) * temp;
                        B[j, r] -= ((sb * G[i, i]) - (sk * B[i, i])) * temp;
                    }
                }
            }
            // The 2x2 block left between inp and outp replaces the static two-port fields.
            g11 = G[inp, inp];
            b11 = B[inp, inp];
            g12 = G[inp, outp];
            b12 = B[inp, outp];
            g21 = G[outp, inp];
            b21 = B[outp, inp];
            g22 = G[outp, outp];
            b22 = B[outp, outp];
        }
        /// <summary>
        /// Vu = (y21/re) / D, where D = (y11 + 1/re)(y22 + 1/ra) - y12 y21. Here a + jb is y21/re
        /// and e + jf is D, and this returns the real part of the quotient.
        /// </summary>
        private static double getVuRe(double re, double ra)
        {
            double a = 1d / re * g21;
            double b = 1d / re * b21;
            double c = g11 + 1d / re;
            double d = g22 + 1d / ra;
            double e = c * d - b11 * b22 - g12 * g21 + b12 * b21;
            double f = c * b22 + d * b11 - g12 * b21 - g21 * b12;
            double g = e * e + f * f;
            return (a * e + b * f) / g;
        }
        /// <summary>
        /// getVp uses only |Vu|^2, so the sign convention of this imaginary part does not change
        /// its result.
        /// </summary>
        private static double getVuIm(double re, double ra)
        {
            double a = 1d / re * g21;
            double b = 1d / re * b21;
            double c = g11 + 1d / re;
            double d = g22 + 1d / ra;
            double e = c * d - b11 * b22 - g12 * g21 + b12 * b21;
            double f = c * b22 + d * b11 - g12 * b21 - g21 * b12;
            double g = e * e + f * f;
            return (b * e - a * f) / g;
        }
    }
}
