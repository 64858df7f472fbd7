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
        /// Solves the coupler as a five-node admittance network and returns the power ratio
        /// 4*re/ra*|Vu|^2; with a lossless match this is 1. Shared static state makes it unsafe to
        /// call from two threads at once.
        /// </summary>
        public static double getVp(double re, double xe, double ra, double xa, double g11_, double b11_, double g12_, double b12_, double g21_, double b21_, double g22_, double b22_)
        {
            double result;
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
            // Zero re or ra divides by zero here and in getVuRe/getVuIm, giving infinity or NaN
            // rather than an exception.
            double num = (vuRe * vuRe + vuIm * vuIm) * 4d * re / ra;
            result = num;
            return result;
        }
        public static double getSWR50(double re, double xe)
        {
            double num;
            double num1 = 0.05d;
            double num2 = xe;
            double num3 = 0.05d;
            double num4 = re - num1;
            double num5 = num2;
            double num6 = re + num3;
            // Both SWR methods compute (Z-Zw)/(Z+Zw) by hand; num5 equals xe, so the denominator
            // is |Z-Zw|^2 and the ratio is its reciprocal of the reflection factor.
            double num7 = (num4 * num6 + num5 * num2) / (num4 * num4 + num5 * num2);
            double num8 = (num2 * num6 - num4 * num2) / (num4 * num4 + num5 * num2);
            double d = num7 * num7 + num8 * num8;
            double num9 = Math.Sqrt(d);
            // num9 is the inverse of |rho| here, so -(1+num9)/(1-num9) equals (1+|rho|)/(1-|rho|).
            // Example: 100 ohm on 50 gives |rho| 1/3, num9 3, result 2.
            num = -(1d + num9) / (1d - num9);
            return num;
        }
        public static double getSWR_Ant(double zw, double ra, double xa)
        {
            double num;
            double num2 = xa;
            double num3 = zw;
            double num4 = ra - num3;
            double num5 = num2;
            double num6 = ra + num3;
            // A pure match (ra equals zw, xa zero) makes the denominator zero and returns NaN or
            // infinity.
            double num7 = (num4 * num6 + num5 * num2) / (num4 * num4 + num5 * num2);
            double num8 = (num2 * num6 - num4 * num2) / (num4 * num4 + num5 * num2);
            double d = num7 * num7 + num8 * num8;
            double num9 = Math.Sqrt(d);
            num = -(1d + num9) / (1d - num9);
            return num;
        }
        /// <summary>
        /// Arrays are sized A+1 so nodes are indexed 1..A; index 0 is never used.
        /// </summary>
        private static void redimKLM()
        {
            int a = A;
            G = new double[a + 1, a + 1];
            B = new double[a + 1, a + 1];
        }
        private static void clearKLM()
        {
            int a;
            int num = A;
            for (a = 0; a <= num; a++)
            {
                int num1 = A;
                for (int i = 0; i <= num1; i++)
                {
                    G[a, i] = 0d;
                    B[a, i] = 0d;
                }
            }
        }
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
            // The tuner's two-port parameters sit between nodes 2 and 3; the antenna reactance Xa
            // links nodes 3 and 4.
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
        /// Folds the outp row and column into outM so both output terminals share one reference
        /// before elimination.
        /// </summary>
        private static void transKLM()
        {
            int a = 1;
            for (int num = A; a <= num; ++a)
            {
                G[outM, a] = G[outM, a] + G[outp, a];
                B[outM, a] = B[outM, a] + B[outp, a];
            }
            int num1 = 1;
            for (int num2 = A; num1 <= num2; ++num1)
            {
                G[num1, outM] = G[num1, outM] + G[num1, outp];
                B[num1, outM] = B[num1, outM] + B[num1, outp];
            }
        }
        /// <summary>
        /// P orders nodes: input, output, the free nodes, and the input reference last at A; the
        /// loop fills slots 3..A-1 with indices not already used.
        /// </summary>
        private static void setPivot()
        {
            int[] p = null;
            try
            {
                P = new int[A + 1];
                int i = 0;
                p = P;
                p[1] = inp;
                p[2] = outp;
                p[A] = inM;
                int num = 3;
                while (true)
                {
                    if (num >= A)
                    {
                        break;
                    }
                    do
                    {
                        i++;
                    }
                    while (i == inp | i == outp | i == inM);
                    p[num] = i;
                    num++;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Node 5 is common to input and output, so the in2==out2 branch applies: inM and outM
        /// become 5, inp 1, outp 4, and transKLM is skipped.
        /// </summary>
        private static void gauss()
        {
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
            // Kron reduction from slot A-1 down to 3 removes every internal node, leaving only the
            // 2x2 admittance between P[1] and P[2].
            for (int i = A - 1; i >= 3; i--)
            {
                int num1 = 4;
                int num2 = 3;
                for (int j = num1; j <= i; j++)
                {
                    int num3 = P[num2];
                    int item = P[j];
                    // Chooses the remaining node with the largest |Y_kk|^2 as pivot to limit
                    // round-off.
                    if (G[num3, num3] * G[num3, num3] + B[num3, num3] * B[num3, num3] < G[item, item] * G[item, item] + B[item, item] * B[item, item])
                    {
                        num2 = j;
                    }
                }
                int num4 = P[num2];
                P[num2] = P[i];
                P[i] = num4;
                double num5 = G[num4, num4] * G[num4, num4] + B[num4, num4] * B[num4, num4];
                // Stops reducing if the pivot is near zero, leaving later nodes uneliminated
                // rather than dividing by it.
                if (num5 < p1)
                {
                    break;
                }
                num5 = 1d / num5;
                int num6 = i - 1;
                for (int j = 1; j <= num6; j++)
                {
                    int item1 = P[j];
                    int num7 = i - 1;
                    for (int k = 1; k <= num7; k++)
                    {
                        int num8 = P[k];
                        double num9 = G[item1, num4] * G[num4, num8] - B[item1, num4] * B[num4, num8];
                        double num10 = G[item1, num4] * B[num4, num8] + B[item1, num4] * G[num4, num8];
                        G[item1, num8] -= ((num9 * G[num4, num4]) + (num10 * B[num4, num4])) * num5;
                        B[item1, num8] -= ((num10 * G[num4, num4]) - (num9 * B[num4, num4])) * num5;
                    }
                }
            }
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
        /// Output voltage per unit source current, with source conductance 1/re and load 1/ra added
        /// to the reduced two-port diagonals.
        /// </summary>
        private static double getVuRe(double re, double ra)
        {
            double num = 1d / re * g21;
            double num1 = 1d / re * b21;
            double num2 = g11 + 1d / re;
            double num3 = g22 + 1d / ra;
            double num4 = num2 * num3 - b11 * b22 - g12 * g21 + b12 * b21;
            double num5 = num2 * b22 + num3 * b11 - g12 * b21 - g21 * b12;
            double num6 = num4 * num4 + num5 * num5;
            return (num * num4 + num1 * num5) / num6;
        }
        private static double getVuIm(double re, double ra)
        {
            double num = 1d / re * g21;
            double num1 = 1d / re * b21;
            double num2 = g11 + 1d / re;
            double num3 = g22 + 1d / ra;
            double num4 = num2 * num3 - b11 * b22 - g12 * g21 + b12 * b21;
            double num5 = num2 * b22 + num3 * b11 - g12 * b21 - g21 * b12;
            double num6 = num4 * num4 + num5 * num5;
            return (num1 * num4 - num * num5) / num6;
        }
    }
}
