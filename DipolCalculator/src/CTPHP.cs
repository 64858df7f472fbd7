/*
 * Searches a grid of inductor and capacitor values for the network that best matches a given load
 * to a fixed 50 Ω source. Each getRFE_ variant builds one topology outward from the load, using
 * Z1pZ2 for parallel steps and addition for series steps, and adds loss resistance from the
 * quality factors. getRF turns the resulting input impedance into a reflection magnitude, and
 * tuneBank keeps the lowest one. Impedances are divided by 1000 and reactances use w = 2πf/1000,
 * so all values share one scale.
 */
using System;

namespace DipolCalculator
{
    public static class CTPHP
    {
        /// <summary>
        /// Parallel combination: both impedances become admittances (g = r/|Z|², b = -x/|Z|²),
        /// which are added and inverted. For example, 1+j0 in parallel with 1+j0 gives 0.5+j0. An
        /// impedance of exactly 0+j0 gives 0/0 and so NaN.
        /// </summary>
        private static double[] Z1pZ2(double r1, double x1, double r2, double x2)
        {
            double gu = r1 * r1 + x1 * x1;
            double g1 = r1 / gu;
            double b1 = -x1 / gu;
            double gv = r2 * r2 + x2 * x2;
            double g2 = r2 / gv;
            double b2 = -x2 / gv;
            double gx = g1 + g2;
            double bx = b1 + b2;
            double gy = gx * gx + bx * bx;
            double rz = gx / gy;
            double xz = -bx / gy;
            double[] rec = new Double[2];
            rec[0] = rz;
            rec[1] = xz;
            return (rec);
        }

        /// <summary>
        /// Returns the magnitude of (conj(Zg) - Z) / (Zg + Z), with the generator as (r1, x1) and
        /// the network as (r2, x2), by complex division. Example: Zg = 0.05 and Z = 0.1, both real,
        /// give |-0.05/0.15| = 1/3.
        /// </summary>
        private static double getRF(double r1, double x1, double r2, double x2)
        {
            double rn = r1 - r2; 
            double xn = -(x1 + x2); 
            double rz = r1 + r2; 
            double xz = x1 + x2; 
            double nn = rz * rz + xz * xz; 
            double rx = (rn * rz + xn * xz) / nn; 
            double xx = (xn * rz - rn * xz) / nn; 
            return (Math.Sqrt(rx * rx + xx * xx));
        }

        /// <summary>
        /// The load is put in parallel with c + ca, the inductor is added in series, and ce is put
        /// in parallel across the whole. Capacitor loss is the series resistance -x/qc and inductor
        /// loss is x/ql; both are positive for positive C, L and Q.
        /// </summary>
        private static double getRFE_TP1(double f, double curr_rg, double curr_xg,
                                   double ce, double l, double ql, 
                                double c, double qc, double ca, double curr_re, double curr_xe)
        {
            double w = 2.0 * Math.PI * f / 1000;           // w 
            double xce = -1.0 / ce / w;                    // xce
            double xca = -1.0 / (c + ca) / w;              // xca

            //Neuer Ansatz  ir Induktivitaet wegen Skin

            double xl = w * l;

            double re = curr_re / 1000.0;
            double xe = curr_xe / 1000.0;
            double[] RX = new double[2];
            RX = Z1pZ2(-xca / qc, xca, re, xe);
            re = RX[0];
            xe = RX[1];
            re += xl / ql;
            xe += xl;
            RX = Z1pZ2(-xce / qc, xce, re, xe);
            re = RX[0];
            xe = RX[1];
            double rf = getRF(curr_rg / 1000.0, curr_xg / 1000.0, re, xe);
            return (rf);
        }

        /// <summary>
        /// Same as getRFE_TP1, except that ca alone sits across the load and c + ce sits on the
        /// generator side.
        /// </summary>
        private static double getRFE_TP2(double f, double curr_rg, double curr_xg,
                                   double ce, double l, double ql,
                                double c, double qc, double ca, double curr_re, double curr_xe)
        {
            double w = 2.0 * Math.PI * f / 1000;           // w 
            double xca = -1.0 / ca / w;              // xca
            double xc = -1.0 / (c + ce) / w;    // c

            //Neuer Ansatz  ir Induktivitaet wegen Skin

            double xl = w * l;

            double re = curr_re / 1000.0;
            double xe = curr_xe / 1000.0;
            double[] RX = new double[2];
            RX = Z1pZ2(-xca / qc, xca, re, xe);
            re = RX[0];
            xe = RX[1];
            re += xl / ql;
            xe += xl;
            RX = Z1pZ2(-xc / qc, xc, re, xe);
            re = RX[0];
            xe = RX[1];
            double rf = getRF(curr_rg / 1000.0, curr_xg / 1000.0, re, xe);
            return (rf);
        }
        /// <summary>
        /// ca is across the load, the inductor is in parallel with that, c is in series, and ce is
        /// in parallel on the generator side.
        /// </summary>
        private static double getRFE_HP1(double f, double curr_rg, double curr_xg,
                                   double ce, double l, double ql,
                                double c, double qc, double ca, double curr_re, double curr_xe)
        {
            double w = 2.0 * Math.PI * f / 1000;           // w
            double xce = -1.0 / ce / w;                    // xce
            double xca = -1.0 / ca / w;              // xca
            double xc = -1.0 / c / w;    // c

            //Neuer Ansatz  ir Induktivitaet wegen Skin

            double xl = w * l;

            double re = curr_re / 1000.0;
            double xe = curr_xe / 1000.0;
            double[] RX = new double[2];
            RX = Z1pZ2(-xca / qc, xca, re, xe);
            re = RX[0];
            xe = RX[1];
            RX = Z1pZ2(xl / ql, xl, re, xe);
            re = RX[0];
            xe = RX[1];
            re += -xc / qc;
            xe += xc;

            RX = Z1pZ2(-xce / qc, xce, re, xe);
            re = RX[0];
            xe = RX[1];
            double rf = getRF(curr_rg / 1000.0, curr_xg / 1000.0, re, xe);
            return (rf);
        }
        /// <summary>
        /// Like getRFE_HP1, but c is added in series before the inductor is put in parallel.
        /// </summary>
        private static double getRFE_HP2(double f, double curr_rg, double curr_xg,
                                   double ce, double l, double ql,
                                double c, double qc, double ca, double curr_re, double curr_xe)
        {
            double w = 2.0 * Math.PI * f / 1000;           // w
            double xce = -1.0 / ce / w;                    // xce
            double xca = -1.0 / ca / w;              // xca
            double xc = -1.0 / c / w;    // c

            //Neuer Ansatz  ir Induktivitaet wegen Skin

            double xl = w * l;

            double re = curr_re / 1000.0;
            double xe = curr_xe / 1000.0;
            double[] RX = new double[2];
            RX = Z1pZ2(-xca / qc, xca, re, xe);
            re = RX[0];
            xe = RX[1];
            re += -xc / qc;
            xe += xc;
            RX = Z1pZ2(xl / ql, xl, re, xe);
            re = RX[0];
            xe = RX[1];
            RX = Z1pZ2(-xce / qc, xce, re, xe);
            re = RX[0];
            xe = RX[1];
            double rf = getRF(curr_rg / 1000.0, curr_xg / 1000.0, re, xe);
            return (rf);
        }

        /// <summary>
        /// Tries every L from Lmin to Lmax in steps of dL and every C from Cmin to Cmax in steps of
        /// dC, with each enabled variant, against a 50 Ω source with zero reactance. Returns [L, C,
        /// SWV, type], where type is 1 for HP1, 2 for TP1, 3 for HP2 and 4 for TP2. Both loops are
        /// do-while, so the first L and C are tried even when min exceeds max.
        /// </summary>
        public static double[] tuneBank(double f, double re, double xe, CTunerDat ctd)
        {
            double curr_Lmin = ctd.Lmin;
            double curr_Lmax = ctd.Lmax;
            double curr_dL = ctd.dL;
            double curr_Cmin = ctd.Cmin;
            double curr_Cmax = ctd.Cmax;
            double curr_dC = ctd.dC;
            double curr_Ce = ctd.Ce;
            // A zero Ce or Ca would make -1/ce/w infinite, so 0.01 is used instead.
            if (curr_Ce == 0.0) curr_Ce = 0.01;
            double curr_Ca = ctd.Ca;
            if (curr_Ca == 0.0) curr_Ca = 0.01;
            double curr_QL = ctd.QL;
            double curr_QC = ctd.QC;
            // In symmetric mode L values are doubled and C values halved before the search, and rv
            // returns these scaled values.
            if (ctd.symm)
            {
                curr_Lmin = 2.0 * curr_Lmin;
                curr_Lmax = 2.0 * curr_Lmax;
                curr_dL = 2.0 * curr_dL;
                curr_Cmin = 0.5 * curr_Cmin;
                curr_Cmax = 0.5 * curr_Cmax;
                curr_dC = 0.5 * curr_dC;
                curr_Ce = 0.5 * curr_Ce;
                curr_Ca = 0.5 * curr_Ca;
            }
            // The minimum starts at 1 (total reflection), so a point is recorded only if it
            // reflects less. The strict < keeps the earliest point on ties: lower L, then lower C,
            // then the order HP1, TP1, HP2, TP2.
            double curr_rfmin = 1.0;
            double curr_rf = 1.0;
            double l_best = 0.0;
            double c_best = 0.0;
            String l_type = "";

            double w;
            double cc;

            w = curr_Lmin;
            do
            {
                cc = curr_Cmin;
                do
                {
                    if (ctd.HP1)
                    {
                        curr_rf = getRFE_HP1(f, 50.0, 0.0,
                                   curr_Ce, w, curr_QL,
                                cc, curr_QC, curr_Ca, re, xe);
                        if (curr_rf < curr_rfmin)
                        {
                            curr_rfmin = curr_rf;
                            l_best = w;
                            c_best = cc;
                            l_type = "HP1";
                        }
                    }

                    if (ctd.TP1)
                    {
                        curr_rf = getRFE_TP1(f, 50.0, 0.0,
                                   curr_Ce, w, curr_QL,
                                cc, curr_QC, curr_Ca, re, xe);
                        if (curr_rf < curr_rfmin)
                        {
                            curr_rfmin = curr_rf;
                            l_best = w;
                            c_best = cc;
                            l_type = "TP1";
                        }
                    }

                    if (ctd.HP2)
                    {
                        curr_rf = getRFE_HP2(f, 50.0, 0.0,
                                   curr_Ce, w, curr_QL,
                                cc, curr_QC, curr_Ca, re, xe);
                        if (curr_rf < curr_rfmin)
                        {
                            curr_rfmin = curr_rf;
                            l_best = w;
                            c_best = cc;
                            l_type = "HP2";
                        }
                    }

                    if (ctd.TP2)
                    {
                        curr_rf = getRFE_TP2(f, 50.0, 0.0,
                                   curr_Ce, w, curr_QL,
                                cc, curr_QC, curr_Ca, re, xe);
                        if (curr_rf < curr_rfmin)
                        {
                            curr_rfmin = curr_rf;
                            l_best = w;
                            c_best = cc;
                            l_type = "TP2";
                        }
                    }

                    cc += curr_dC;
                }
                  while (cc <= curr_Cmax);
                w += curr_dL;
            }
            while (w <= curr_Lmax);

            // If no point beat 1, or the best L was 0, L becomes 0.00001. When nothing beat 1,
            // c_best stays 0, SWV = 2/0 is infinite and rv[3] stays 0.
            if (l_best == 0.0) l_best = 0.00001;

            double[] rv = new Double[4];
            rv[0] = l_best;
            rv[1] = c_best;
            // Example: rf = 1/3 gives (1 + 1/3) / (1 - 1/3) = 2.
            double swv = (1.0 + curr_rfmin) / (1 - curr_rfmin);
            rv[2] = swv;
            if (l_type == "HP1") rv[3] = 1.0;
            else if (l_type == "TP1") rv[3] = 2.0;
            else if (l_type == "HP2") rv[3] = 3.0;
            else if (l_type == "TP2") rv[3] = 4.0;
            return rv;
        }
    }
}
