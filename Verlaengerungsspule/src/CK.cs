/*
 * Complex arithmetic on two-element arrays that hold the real part at index 0 and the imaginary
 * part at index 1; every method returns a new array and leaves its inputs unchanged.
 */
namespace Verlängerungsspule
{
    public static class CK
    {

        public static double[] addN(double[] Z1, double[] Z2)
        { double[] Z = new double[2];
            Z[0] = Z1[0] + Z2[0];
            Z[1] = Z1[1] + Z2[1];
            return Z;
        }
        public static double[] subN(double[] Z1, double[] Z2)
        {
            double[] Z = new double[2];
            Z[0] = Z1[0] - Z2[0];
            Z[1] = Z1[1] - Z2[1];
            return Z;
        }
        public static double[] multN(double[] Z1, double[] Z2)
        {
            double[] Z = new double[2];
            Z[0] = Z1[0] * Z2[0] - Z1[1] * Z2[1];
            Z[1] = Z1[0] * Z2[1] + Z1[1] * Z2[0];
            return Z;
        }
        public static double[] divN(double[] Z1,  double[] Z2)
        {
            double[] Z = new double[2];
            // Multiplies by the conjugate and divides by the squared magnitude: (1+2i)/(3+4i)
            // gives (11+2i)/25 = 0.44+0.08i; a zero divisor yields NaN or infinite parts.
            double div = Z2[0] * Z2[0] + Z2[1] * Z2[1];
            Z[0] = (Z1[0] * Z2[0] + Z1[1] * Z2[1]) / div;
            Z[1] = (Z1[1] * Z2[0] - Z1[0] * Z2[1]) / div;
            return Z;
        }
        public static double[] invN( double[] Z)
        {
            double[] R1 = new double[2];
            double div = Z[0] * Z[0] + Z[1] * Z[1];
            R1[0] = Z[0] / div;
            R1[1] = -Z[1] / div;
            return R1;
        }
        public static double[] negN(double[] Z)
        {
            double[] Z1 = new double[2];
            Z1[0] = -Z[0];
            Z1[1] = -Z[1];
            return Z1;
        }
        /// <summary>
        /// Product over sum, the rule for two impedances in parallel: two values of 2+0i give 1+0i.
        /// </summary>
        public static double[] parN(double[] Z1, double[] Z2)
        {
            double[] N = multN(Z1, Z2);
            double[] D = addN(Z1, Z2);
            double[] Z = divN(N,D);
            return Z;
        }
    }
}
