/*
 * Looks up a factor by linear interpolation in a fixed table sampled every 0.1 of input.
 */
using System;
using System.Linq;

namespace WindowsFormsApplication1
{
    public static class CTab
    {
        /// <summary>
        /// Entry i holds the value at input i/10, so the 51 entries cover inputs 0 to 5.0.
        /// </summary>
        static double[] ff = { 1.0, 0.95, 0.92, 0.88, 0.85, 0.82, 0.79, 0.77, 0.74, 0.71, 0.69, 0.67, 0.65, 0.63, 0.61, 0.59, 0.57, 0.56, 0.54, 0.53, 0.52, 0.50, 0.49, 0.48, 0.47, 0.46, 0.45, 0.44, 0.43, 0.425, 0.42, 0.41, 0.40, 0.40, 0.39, 0.385, 0.38, 0.37, 0.363, 0.36, 0.35, 0.346, 0.34, 0.335, 0.33, 0.325, 0.32, 0.315, 0.31, 0.305, 0.30 };

        public static double getK(double D_l)
        {
            int n = ff.Count();
            double kk = 0;
            double dx = 0.1;
            // Inputs below 0, or at 5.0 and above, match no interval and return 0.
            for (int i = 0; i < n - 1; ++i)
            {
                double j = i;
                if ((D_l >= j / 10) && (D_l < (j + 1) / 10))
                {
                    double dff = ff[i + 1] - ff[i];
                    double ystep = dff / dx;
                    // For example, D_l = 0.25 selects i = 2, giving 0.92 + (-0.4)(0.05) = 0.90.
                    kk = ff[i] + ystep * (D_l - j / 10);
                    break;
                }
            }
            return kk;
        }
    }
}
