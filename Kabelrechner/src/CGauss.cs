/*
 * Computes transmission and matching figures for a cable that is described by its two-port
 * admittance parameters and placed between a generator reactance and a load reactance. The public
 * methods stamp a five-node circuit into the conductance matrix G and the susceptance matrix B,
 * and they choose an input port and an output port by node numbers. They then call gauss, which
 * reduces the network to a two-port whose parameters land in g11..b22. The getVu, getGA/getBA,
 * getGE/getBE and getRF helpers evaluate that two-port with a source resistance and a load
 * resistance. All state is static and shared, so the order stamp, set ports, gauss, evaluate must
 * be kept.
 */
using System;

namespace Kabelrechner
{
    public static class CGauss
    {
        /// <summary>
        /// A is the highest node index. The matrices are sized A+1, so nodes are addressed 1..A and
        /// index 0 stays unused.
        /// </summary>
        private static int A = 5;

        private static double[,] G;
        private static double[,] B;
        private static double g11k;
        private static double b11k;
        private static double g12k;
        private static double b12k;
        private static double g21k;
        private static double b21k;
        private static double g22k;
        private static double b22k;
        private static double g11;
        private static double b11;
        private static double g12;
        private static double b12;
        private static double g21;
        private static double b21;
        private static double g22;
        private static double b22;
        /// <summary>
        /// P holds the node order for elimination; setPivot builds it and gauss permutes it.
        /// </summary>
        private static int[] P;
        private static int in1 = 0;
        private static int in2 = 0;
        private static int out1 = 0;
        private static int out2 = 0;
        //  Pivotschwelle
        private static double p1 = 0.000000000001;
        //  Reaktanz, mit der eine Reaktanz 0 (Kurzschluss) eingetragen wird
        private static double xKurz = 0.000000001;
        /// <summary>
        /// These are the port terminals after gauss has arranged them: inp/inM are the input plus
        /// and minus nodes, outp/outM the output ones.
        /// </summary>
        private static int inp;
        private static int inM;
        private static int outp;
        private static int outM;

        /// <summary>
        /// Returns {dp, |reflection factor| at the output, |reflection factor| at the input}. The
        /// input port is nodes 1 and 5 and the output port is nodes 4 and 5; node 5 carries no
        /// element here, so it acts as the common reference. dp is the power delivered to ra
        /// divided by the power available from a source with internal resistance rg, that is
        /// |Vu|²/ra over 1/(4·rg), which gives |Vu|²·4·rg/ra.
        /// </summary>
        public static double[] getBP(double rg, double xg, double ra, double xa, double g11_, double b11_, 
            double g12_, double b12_, double g21_, double b21_, double g22_, double b22_)
        {
            g11k = g11_;
            b11k = b11_;
            g12k = g12_;
            b12k = b12_;
            g21k = g21_;
            b21k = b21_;
            g22k = g22_;
            b22k = b22_;
            // redimKLM must come first, because clearKLM inside fillKLM_BP writes into G and B,
            // and gauss has altered them in place on any earlier run.
            redimKLM();
            fillKLM_BP(xg, xa);
            in1 = 1; in2 = 5; out1 = 4; out2 = 5;
            gauss();
            double vure = getVuRe(rg, ra);
            double vuim = getVuIm(rg, ra);
            double dp = (vure * vure + vuim * vuim) * 4 * rg / ra;
            double ra_ = getRFa(rg, ra);
            double ri_ = getRFe(rg, ra);
            double[] erg = new double[3];
            erg[0] = dp;
            erg[1] = ra_;
            erg[2] = ri_;
            return erg;
        }
        
        /// <summary>
        /// Places the generator reactance between nodes 1 and 2 as susceptance -1/X, the cable
        /// two-port on nodes 2 and 3, and the load reactance between nodes 3 and 4. A zero
        /// reactance is a short and is entered as xKurz.
        /// </summary>
        private static void fillKLM_BP(double Xg, double Xa)
        {
            clearKLM();
            if (Xg == 0) Xg = xKurz;
            if (Xa == 0) Xa = xKurz;
            // A reactance X has admittance 1/(jX) = -j/X, so the diagonal susceptances get -1/X
            // and the coupling entries get +1/X.
            B[1, 1] += -1.0 / Xg;
            B[2, 2] += -1.0 / Xg;
            B[1, 2] += 1.0 / Xg;
            B[2, 1] += 1.0 / Xg;
            //Cable
            G[2, 2] += g11k;
            G[2, 3] += g12k;
            G[3, 2] += g21k;
            G[3, 3] += g22k;
            B[2, 2] += b11k;
            B[2, 3] += b12k;
            B[3, 2] += b21k;
            B[3, 3] += b22k;

            B[3, 3] += -1.0 / Xa;
            B[4, 4] += -1.0 / Xa;
            B[3, 4] += 1.0 / Xa;
            B[4, 3] += 1.0 / Xa;
        }
       
        /// <summary>
        /// Builds the same chain as fillKLM_BP and adds the load resistance Ra as conductance 1/Ra
        /// between nodes 4 and 5. Unlike getBP, its caller getU does not allocate G and B first, so
        /// they must already exist.
        /// </summary>
        private static void fillKLM_U(double Xg, double Ra, double Xa)
        {
            clearKLM();
            if (Xg == 0) Xg = xKurz;
            if (Xa == 0) Xa = xKurz;
            B[1, 1] += -1.0 / Xg;
            B[2, 2] += -1.0 / Xg;
            B[1, 2] += 1.0 / Xg;
            B[2, 1] += 1.0 / Xg;
            //Cable
            G[2, 2] += g11k;
            G[2, 3] += g12k;
            G[3, 2] += g21k;
            G[3, 3] += g22k;
            B[2, 2] += b11k;
            B[2, 3] += b12k;
            B[3, 2] += b21k;
            B[3, 3] += b22k;

            B[3, 3] += -1.0 / Xa;
            B[4, 4] += -1.0 / Xa;
            B[3, 4] += 1.0 / Xa;
            B[4, 3] += 1.0 / Xa;
            //Load
            G[4, 4] += 1.0 / Ra;
            G[5, 5] += 1.0 / Ra;
            G[4, 5] += -1.0 / Ra;
            G[5, 4] += -1.0 / Ra;
        }
        
        /// <summary>
        /// Finds U1 at the cable input (node 2) and U2 at the cable output (node 3), each against
        /// node 5, with the value 1000 passed as the output resistance ra_. Each voltage is the
        /// square root of dp·p·ra_·1000, where dp is the power ratio for that port. The cable
        /// parameters are those stored by the last getBP call.
        /// </summary>
        public static double[] getU(double p,double rg, double xg, double ra, double xa)
        {
            fillKLM_U(xg, ra, xa);
            in1 = 1; in2 = 5; out1 = 2; out2 = 5;
            gauss();
            double ra_ = 1000;
            double vure = getVuRe(rg, ra_);
            double vuim = getVuIm(rg, ra_);
            double dp = (vure * vure + vuim * vuim) * 4 * rg / ra_;
            double U1= Math.Sqrt(dp * p * ra_*1000);
            // gauss reduced G and B in place during the first pass, so the network is reallocated
            // and stamped again before the second port is evaluated.
            redimKLM();
            fillKLM_U(xg, ra, xa);
            in1 = 1; in2 = 5; out1 = 3; out2 = 5;
            gauss();
            vure = getVuRe(rg, ra_);
            vuim = getVuIm(rg, ra_);
            dp = (vure * vure + vuim * vuim) * 4 * rg / ra_;
            double U2 = Math.Sqrt(dp * p * ra_*1000);
            double[]Erg= new double[2];
            Erg[0]=U1;
            Erg[1]=U2;
            return Erg;
        }

        private static void redimKLM()
        {
            G = new double[A + 1, A + 1];
            B = new double[A + 1, A + 1];
        }
       
        private static void clearKLM()
        {
            for (int i = 0; i <= A; i++)
                for (int j = 0; j <= A; j++)
                {
                    G[i, j] = 0;
                    B[i, j] = 0;
                }
        }
        /// <summary>
        /// Adds row outp into row outM, then column outp into column outM. Because the column pass
        /// reads rows that are already updated, G[outM,outM] gains G[outp,outM] + G[outM,outp] +
        /// G[outp,outp]. gauss calls this only when the two ports have different minus nodes.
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
        /// Positions 1 and 2 hold the port nodes inp and outp, and position A holds inM. Positions
        /// 3..A-1 take the remaining nodes in ascending order, skipping inp, outp and inM. For
        /// getBP (inp 1, outp 4, inM 5) this gives P[1..5] = 1, 4, 2, 3, 5.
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
                    } while (k == inp | k == outp | k == inM);
                    P[i] = k;
                }
            }
            catch { };
        }


        private static void gauss()
        {
            inp = in1;
            inM = in2;
            outp = out1;
            outM = out2;
            int i, j, k;
            double temp;
            int l;
            int m, n, r;
            double sk, sb;

            // These checks find a node shared by both ports and make it the common minus terminal,
            // inM = outM, swapping plus and minus of a port where needed. With in1 = 1, in2 = 5,
            // out1 = 4, out2 = 5, only the last check matches.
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
            if (inM != outM) transKLM();
            // Eliminates the nodes at positions A-1 down to 3, which is two nodes when A is 5.
            // Each step picks, among positions 3..k, the node with the largest |G+jB|² on the
            // diagonal and swaps it into position k before eliminating it.
            for (k = A - 1; k >= 3; k--)
            {
                i = 0;
                j = 0;
                m = 3;
                for (l = 4; l <= k; l++)
                {
                    i = P[m];
                    j = P[l];
                    if ((G[i, i] * G[i, i] + B[i, i] * B[i, i]) < (G[j, j] * G[j, j] + B[j, j] * B[j, j]))
                        m = l;
                }
                i = P[m];
                P[m] = P[k];
                P[k] = i;
                temp = G[i, i] * G[i, i] + B[i, i] * B[i, i];
                // A pivot whose squared magnitude is below p1 stops the loop, and any nodes still
                // at positions 3..k stay in the matrix.
                if ((temp) < p1) break;
                temp = 1 / temp;
                // Only positions 1..k-1 are updated. Position A (inM) is never touched, so it
                // serves as the reference whose row and column drop out.
                for (l = 1; l <= k - 1; l++)
                {
                    j = P[l];
                    for (n = 1; n <= k - 1; n++)
                    {
                        r = P[n];
                        // This is the complex update Y[j,r] -= Y[j,i]·Y[i,r]/Y[i,i]. Here sk +
                        // j·sb is the product, and dividing by G+jB means multiplying by its
                        // conjugate and by temp = 1/|Y[i,i]|².
                        sk = G[j, i] * G[i, r] - B[j, i] * B[i, r];
                        sb = G[j, i] * B[i, r] + B[j, i] * G[i, r];
                        G[j, r] = G[j, r] - (sk * G[i, i] + sb * B[i, i]) * temp;
                        B[j, r] = B[j, r] - (sb * G[i, i] - sk * B[i, i]) * temp;
                    }
                }
            }
            // The entries left at the plus terminals are Y11, Y12, Y21 and Y22 of the reduced
            // network.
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
        /// Real part of Vu = (Y21/re) / ((Y11 + 1/re)(Y22 + 1/ra) - Y12·Y21), the ratio of output
        /// voltage to source voltage for a source with series resistance re and a load ra. Here e +
        /// jf is the denominator, and the division multiplies by its conjugate over g = e² + f².
        /// </summary>
        private static double getVuRe(double re, double ra)
        {
            double a = 1 / re * g21;
            double b = 1 / re * b21;
            double c = g11 + 1 / re;
            double d = g22 + 1 / ra;
            double e = c * d - b11 * b22 - g12 * g21 + b12 * b21;
            double f = c * b22 + d * b11 - g12 * b21 - g21 * b12;
            double g = e * e + f * f;
            return (a * e + b * f) / g;
        }

        /// <summary>
        /// Imaginary part of the same quotient, (b·e - a·f)/g; all earlier steps match getVuRe.
        /// </summary>
        private static double getVuIm(double re, double ra)
        {
            double a = 1 / re * g21;
            double b = 1 / re * b21;
            double c = g11 + 1 / re;
            double d = g22 + 1 / ra;
            double e = c * d - b11 * b22 - g12 * g21 + b12 * b21;
            double f = c * b22 + d * b11 - g12 * b21 - g21 * b12;
            double g = e * e + f * f;
            return (b * e - a * f) / g;
        }

        /// <summary>
        /// Output admittance with the input closed by re, Y22 - Y12·Y21/(Y11 + 1/re), where a + jb
        /// is Y12·Y21 and c + jd is Y11 + 1/re. getBA returns the imaginary part.
        /// </summary>
        private static double getGA(double re)
        {
            double a = g12 * g21 - b12 * b21;
            double b = g12 * b21 + g21 * b12;
            double c = g11 + 1 / re;
            double d = b11;
            double e = c * c + d * d;
            return g22 - (a * c + b * d) / e;
        }

        private static double getBA(double re)
        {
            double a = g12 * g21 - b12 * b21;
            double b = g12 * b21 + g21 * b12;
            double c = g11 + 1 / re;
            double d = b11;
            double e = c * c + d * d;
            return b22 - (b * c - a * d) / e;
        }


        /// <summary>
        /// Magnitude of (Ya - 1/ra)/(Ya + 1/ra), where Ya = ga + j·ba is the output admittance; it
        /// is 0 when ga equals 1/ra and ba is 0.
        /// </summary>
        private static double getRFa(double re, double ra)
        {
            double ga = getGA(re);
            double ba = getBA(re);
            double a = ga - 1 / ra;
            double b = ba;
            double c = ga + 1 / ra;
            double d = b * b + c * c;
            double e = (a * c + b * b) / d;
            double f = (b * c - a * b) / d;
            return Math.Sqrt(e * e + f * f);
        }

        /// <summary>
        /// Input admittance with the output closed by ra, Y11 - Y12·Y21/(Y22 + 1/ra), the
        /// counterpart of getGA; getBE returns the imaginary part.
        /// </summary>
        private static double getGE(double ra)
        {
            double a = g12 * g21 - b12 * b21;
            double b = g12 * b21 + g21 * b12;
            double c = g22 + 1 / ra;
            double d = b22;
            double e = c * c + d * d;
            return g11 - (a * c + b * d) / e;
        }

        private static double getBE(double ra)
        {
            double a = g12 * g21 - b12 * b21;
            double b = g12 * b21 + g21 * b12;
            double c = g22 + 1 / ra;
            double d = b22;
            double e = c * c + d * d;
            return b11 - (b * c - a * d) / e;
        }


        /// <summary>
        /// Magnitude of (Ye - 1/re)/(Ye + 1/re) for the input admittance Ye = ge + j·be; it is 0
        /// when ge equals 1/re and be is 0.
        /// </summary>
        private static double getRFe(double re, double ra)
        {
            double ge = getGE(ra);
            double be = getBE(ra);
            double a = ge - 1 / re;
            double b = be;
            double c = ge + 1 / re;
            double d = b * b + c * c;
            double e = (a * c + b * b) / d;
            double f = (b * c - a * b) / d;
            return Math.Sqrt(e * e + f * f);
        }



    }
}
