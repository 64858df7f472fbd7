/*
 * Numerically evaluates the sine and cosine integrals Si and Ci and combines them into resistance
 * and reactance values for a length ratio h_lbd or an integer n from 1 to 10. getRs, getXs, getRsn
 * and getXsn each build a bracket of Si/Ci terms, scale it by Z0/4π and divide by a squared sine.
 * C is the constant in Ci(x)=C+ln x-∫(1-cos t)/t dt.
 */
using System;
using System.Windows.Forms;

namespace KARK
{
    public static class CKark
    {
        private const double C = 0.577215664901;
        private const double Z0 = 376.73;
        public static double Si(double x)
        {
            // Left-rectangle sum with step 0.01 from t=0 to the last t<=x; the t=0 term uses the
            // limit sin t/t=1. The body runs at least once, so any x<=0 returns 0.01.
            double ret = 0;
            double t = 0;
            double dt = 0.01;
            double u;
            do
            {
                if (t > 0)
                    u = Math.Sin(t) / t * dt;
                else
                    u = dt;
                ret += u;
                t += dt;
            }
            while (t <= x);
            return ret;
        }
        public static double Ci(double x)
        {
            double ret = 0;
            double t = 0;
            double dt = 0.01;
            double u;
            do
            {
                if (t > 0)
                    u = (1 - Math.Cos(t)) / t * dt;
                else
                    u = 0;
                ret += u;
                t += dt;
            }
            while (t <= x);
            // For x<=0, Math.Log gives NaN or negative infinity.
            return C + Math.Log(x) - ret;
        }
        public static double getRs(double h_lbd)
        {
			double r;
            double x = 4 * Math.PI * h_lbd;
            r = 2 * (C + Math.Log(x) - Ci(x)) +
                      Math.Sin(x) * (Si(2 * x) - 2 * Si(x)) +
                      Math.Cos(x) * (C + Math.Log(x / 2) + Ci(2 * x) - 2 * Ci(x));
            r = r * Z0 / 4 / Math.PI;
            return r / Math.Sin(x / 2) / Math.Sin(x / 2);

        }
        public static double getXs(double h_lbd, double lbd, double d)
        {
			double x;
            // r0 is half of d/1000 and enters the log term squared.
            double r0 = d / 1000 / 2;
            double k = 2 * Math.PI / lbd;
            double x0 = 4 * Math.PI * h_lbd;
            x = 2 * Si(x0) + Math.Cos(x0) * (2 * Si(x0) - Si(2 * x0)) +
                Math.Sin(x0) * (C + Math.Log(k * k * r0 * r0 / k / lbd * 2) + Ci(2 * x0) - 2 * Ci(x0));
            x = x * Z0 / 4 / Math.PI;
            return x / Math.Sin(x0 / 2) / Math.Sin(x0 / 2);
        }
        public static double getRsn(int n)
        {
			double r=0;
            // Odd and even n use different brackets; any other n leaves r at 0.
            if ((n == 1) | (n == 3) | (n == 5) | (n == 7) | (n == 9))
            {
                r = (C + Math.Log(2 * n * Math.PI) - Ci(2 * n * Math.PI));
            }
            if ((n == 2) | (n == 4) | (n == 6) | (n == 8) | (n == 10))
                r = 1.731646994703 - Math.Log(2) + 3 * Math.Log(n * Math.PI) + Ci(2 * n * Math.PI) - 4 * Ci(n * Math.PI);
            r = r * Z0 / 4 / Math.PI;
			// For n=1 the divisor is sin²(π/2)=1.
			double x = 2 * Math.PI * n / 4;
            return r / Math.Sin(x) / Math.Sin(x);

        }
        public static double getXsn(int n)
        {
			double x=0;
            if ((n == 1) | (n == 3) | (n == 5) | (n == 7) | (n == 9))
                x = Si(2 * n * Math.PI);
            if ((n == 2) | (n == 4) | (n == 6) | (n == 8) | (n == 10))
                x = 4 * Si(n * Math.PI) - Si(2 * n * Math.PI);
            x = x * Z0 / 4 / Math.PI;
			double x1 = 2 * Math.PI * n / 4;
            return x / Math.Sin(x1) / Math.Sin(x1);
        }
    }
}
