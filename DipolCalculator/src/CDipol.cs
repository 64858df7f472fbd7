/*
 * Computes the two parts of a dipol's Z, rs and xs, from a frequency, a length, a type code and a
 * _qs value, and keeps them in static fields. setZant must run first. It derives lba and then
 * either interpolates linearly in the dip table (types 10 and 20) or uses the Janzen routines
 * (types 11 and 21). getRs and getXs then read that shared state, doubling it for type codes 20 to
 * 29. All state is static, so concurrent callers overwrite each other's results.
 */
using System;

namespace DipolCalculator
{
    public static class CDipol
    {
        /// <summary>
        /// Column 0 (lba) is ascending; columns 1 and 2 hold the rs and xs values that setZant
        /// interpolates between neighbouring rows.
        /// </summary>
        static double[,] dip =
        {
                    {0.400,  328.3,  660.7},
                    {0.45,  1052.0,  1055.0},
                    {0.488, 2380.0,  7.468},
                    {0.5,   2176.0, -770.4},
                    {0.55,   501.3, -1029.0},
                    {0.554,  447.3, -984.8},
                    {0.6,    149.3, -582.3},
                    {0.615,  112.4, -489.6},
                    {0.650,   66.76, -317.0},
                    {0.7,     48.8,  -130.3},
                    {0.74,    53.14, -03.301},
                    {0.75,    56.56,  27.32},
                    {0.8,     88.12, 182.8},
                    {0.85,   156.7,  360.0},
                    {0.9,    316.2,  590.2},
                    {0.95,   787.1,  869.3},
                    {1.0,   1951.0,  198.4},
                    {1.005, 1987.0,  -22.98},
                    {1.05,   501.3, -1029.0}
        };

        /// <summary>
        /// rs and xs keep the last computed values. tp's default of 0 makes getRs and getXs return
        /// 0.0 until setZant runs.
        /// </summary>
        static double rs = 50.0;
        static double xs = 0.0;
        static int tp = 0;
        static double lba = 0.0;
        static double ld = 0.0;
      
        public static double getRs()
        {
            // Codes 10 to 19 return rs as stored, 20 to 29 return twice rs, and any other code
            // returns 0.0; getXs applies the same rule to xs.
            if (tp > 9 & tp < 20) return rs;
            else if (tp > 19 & tp < 30) return 2.0 * rs;
            else return 0.0;
        }
        public static double getXs()
        {
            if (tp > 9 & tp < 20) return xs;
            else if (tp > 19 & tp < 30) return 2.0 * xs;
            else return 0.0;
        }
        public static bool setZant(double _f, double _tp, double _ls, double _qs)
        {
            bool found = true;
            // Convert.ToInt32 rounds halves to even, so 10.5 becomes 10 and 11.5 becomes 12.
            tp = Convert.ToInt32(_tp);
            double _frequenz = _f;
            double _ldlaenge = _ls;

            // For example, _ls = 10 and _f = 7 give lba = 70 / 300 ≈ 0.233.
            lba = _ldlaenge * _frequenz / 300.0;
            ld = 0.0;

            // At or below 0.38, ld is set and types 10 and 20 switch to their Janzen variants 11
            // and 21, so they skip the table lookup.
            if (lba <= 0.38)
            {
                ld = 500.0 * _ldlaenge * Math.Sqrt(Math.PI / _qs);
                if (tp == 20) tp = 21;
                if (tp == 10) tp = 11;
            }
            if (tp == 10 | tp == 20)
            {
                int diplen = dip.GetLength(0);

                if (lba > 0.38)
                {
                    // Values from 1.05 to 4.05 are shifted down in steps of 0.5 into the table's
                    // span; for example, 1.3 becomes 0.8.
                    if (lba > 1.05 & lba <= 1.55) lba = lba - 0.5;
                    else if (lba > 1.55 & lba <= 2.05) lba--;
                    else if (lba > 2.05 & lba <= 2.55) lba = lba - 1.5;
                    else if (lba > 2.55 & lba <= 3.05) lba = lba - 2.0;
                    else if (lba > 3.05 & lba <= 3.55) lba = lba - 2.5;
                    else if (lba > 3.55 & lba <= 4.05) lba = lba - 3.0;
                    if (lba > 4.05) found = false;

                    // ix stays 0 when no pair of rows brackets lba, so the first segment's line is
                    // used.
                    int ix = 0;
                    for (int i = 0; i < diplen - 1; i++)
                    {
                        if (lba >= dip[i, 0] & lba <= dip[i + 1, 0])
                        {
                            ix = i;
                            break;
                        }
                    }
                    // Z-Dipol
                    double dx = (lba - dip[ix, 0]);
                    // With lba = 0.775 the bracket is rows 0.75 and 0.8, so dx = 0.025 and dxx =
                    // 0.05. That gives rs = 56.56 + 0.5 × 31.56 = 72.34 and xs = 27.32 + 0.5 ×
                    // 155.48 = 105.06.
                    double dxx = dip[ix + 1, 0] - dip[ix, 0];
                    double yg1 = dip[ix, 1];
                    double yg2 = dip[ix + 1, 1];
                    double dy = (yg2 - yg1) / dxx;
                    rs = dy * dx + yg1;

                    yg1 = dip[ix, 2];
                    yg2 = dip[ix + 1, 2];
                    dy = (yg2 - yg1) / dxx;
                    xs = dy * dx + yg1;
                }
                else
                {
                    found = false;
                }
            }
            if (tp == 11 | tp == 21)             // Z via Janzen
            {
                // Types 11 and 21 passed in directly bypass the length switch, so a longer element
                // still reaches these routines but returns false.
                if (lba > 0.38) found = false;

                calcRsJanz();
                calcXsJanz();
            }
            return found;
        }
        static void calcRsJanz()
        {
            double x = Math.Sin(2.0 * Math.PI * lba);
            double zc = 60.0 / (x * x);

            double sum1 = 0.0;
            double teta = 0.0;
            double delteta = 0.01;
            // Rectangle-rule sum over teta in steps of 0.01. The last teta is 1.57, just under
            // π/2, so cos(teta) never reaches zero; the sum is scaled by zc = 60 / sin²(2π·lba).
            do
            {
                double x1 = Math.Cos(2.0 * Math.PI * lba * Math.Sin(teta)) - Math.Cos(2.0 * Math.PI * lba);
                double f = (x1 * x1) / Math.Cos(teta) * delteta;
                sum1 += f;
                teta += delteta;
            } while (teta <= Math.PI / 2.0);
            rs = zc * sum1;
        }
        static void calcXsJanz()
        {
            // ld stays 0.0 unless setZant saw lba at most 0.38.
            double ix = 60.0 * Math.Log(1.472 * ld);
            double fa = 0.0;
            // fa is 276·lba^1.85 from 0.14 to 0.25, 78·lba^1.22 below 0.14, and 0 above 0.25.
            if (lba >= 0.14 & lba <= 0.25) fa = 276.0 * Math.Pow(lba, 1.85);
            else if (lba < 0.14) fa = 78.0 * Math.Pow(lba, 1.22);
            xs = -ix / Math.Tan(2.0 * Math.PI * lba) + fa;
        }
    }
}
