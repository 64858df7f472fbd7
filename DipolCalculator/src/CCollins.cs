using System;

namespace DipolCalculator
{
    public static class CCollins
    {
        // Betrag des Reflexionsfaktors am Eingang liefern
        private static double getRFE(double f, double l, double c1, double c2, double ql, double _rg, double _xg, double _re, double _xe)
        {
            // Scaling f and both impedances by 1/1000 keeps the reactances in the same units as
            // the network impedances, so the two units of c1, c2 and l have to match.
            double w = 2 * Math.PI * f / 1000;            // Kreisfrequenz in Krad/s
            double xc1 = -1 / c1 / w;                     // Reaktanz von C1
            double xc2 = -1 / c2 / w;                     // Reaktanz von C2
            double xl = (w * l);                                // Reaktanz von L
            double _i = 0, _j = 0, _k = 0, _m = 0, _n = 0;
            double xe = _xe / 1000;
            double re = _re / 1000;

            // Zuerst C2 parallel
            _i = -xc2 * xe;
            _j = xc2 * re;
            _k = re;
            _m = xe + xc2;
            _n = _k * _k + _m * _m;

            // Dann L, Serienverlust
            double _re1 = (_i * _k + _j * _m) / _n;       // Realteil neuer Z
            double _xe1 = (_j * _k - _i * _m) / _n;       // Imaginärteil neuer Z
            // Coil loss is modelled as a series resistance xl/ql. For example, xl = 0.1 and ql =
            // 100 add 0.001 to the real part, so ql must not be 0.
            _re1 = _re1 + xl / ql;                        // Verlust berücksichtigen
            _xe1 = _xe1 + xl;

            // Und dann C1 parallel
            _i = -_xe1 * xc1;
            _j = _re1 * xc1;
            _k = _re1;
            _m = _xe1 + xc1;
            _n = _k * _k + _m * _m;
            double _re2 = (_i * _k + _j * _m) / _n;
            double _xe2 = (_j * _k - _i * _m) / _n;

            double rg = _rg / 1000;
            double xg = _xg / 1000;

            // Dann Abschluss
            _i = rg - _re2;
            _j = -(xg + _xe2);
            _k = rg + _re2;
            _m = xg + _xe2;

            // Division (_i + j_j) / (_k + j_m)
            _n = _k * _k + _m * _m;
            double _re3 = (_j * _m + _k * _i) / _n;
            double _xe3 = (_j * _k - _i * _m) / _n;

            // Magnitude of the reflection factor. It is 0 at a perfect match and below 1 for any
            // passive load with rg > 0.
            double rfe = Math.Sqrt(_re3 * _re3 + _xe3 * _xe3);
            return rfe;
        }

        /// <summary>
        /// Tries every C1, L and C2 on its grid and returns {C1, L, C2, SWR} for the lowest
        /// reflection factor. The steps dc1, dl and dc2 must be positive, or the loops never end.
        /// </summary>
        public static double[] setCollins(double f, double rg, double xg, double re, double xe, CTunerDat ctd)
        {
            double c1min = ctd.C1min;                                      // minimaler C1
            double dc1 = ctd.dC1;                                          // Stufe C1
            double c1max = ctd.C1max;                                      // maximaler C1
            double lmin = ctd.Lmin;                                        // minimales L
            double dl = ctd.dL;                                            // Stufe
            double lmax = ctd.Lmax;                                        // maximales L
            double c2min = ctd.C2min;                                      // minimaler C2
            double dc2 = ctd.dC2;                                          // Stufe C2
            double c2max = ctd.C2max;                                      // maximaler C2
            double ql = ctd.QL;                                            // Güte QL

            double rmin = 1;                                               // bestes Ergebnis bisher
            // Starting at 1 means only results below 1 are kept. If none is found, all three
            // values stay 0 and the SWR below becomes (1+1)/(1−1), which is positive infinity in
            // double.
            double rbest = 1;                                              // bester Anpassfaktor
            double c1best = 0;                                             // c1 dafür
            double lbest = 0;                                              // l dafür
            double c2best = 0;                                             // c2 dafür

            double _l = lmin;

            // Floating-point steps can drift, so the last grid point may be skipped when it lies
            // exactly on lmax, c1max or c2max.
            while (_l <= lmax)
            {
                double _c1 = c1min;
                while (_c1 <= c1max)
                {
                    double _c2 = c2min;
                    while (_c2 <= c2max)
                    {
                        rmin = getRFE(f, _l, _c1, _c2, ql, rg, xg, re, xe);     // berechneter Wert
                        // The comparison is strict, so among equal results the first one in the
                        // loop order (L, then C1, then C2) is kept.
                        if (rmin < rbest)                                          // wenn besser als der beste bisher gefundene, abspeichern
                        {
                            rbest = rmin;
                            c1best = _c1;
                            lbest = _l;
                            c2best = _c2;
                        }
                        _c2 = _c2 + dc2;                                            // Schrittweite für C2

                    }
                    _c1 = _c1 + dc1;                                                // Schrittweite für C1
                }
                _l = _l + dl;                                                   // Schrittweite für L

            }
            // A coil value of 0 is replaced because the caller cannot use it. This only happens
            // when no match below 1 was found or lmin is 0.
            if (lbest == 0)                                                    // L=0 geht nicht
                lbest = 0.00001;


            double[] vswr = new double[4];                                      // Rückgabewert mit 4 Elementen
            vswr[0] = c1best;                                                   // C1 Ergebnis
            vswr[1] = lbest;                                                    // L Ergebnis
            vswr[2] = c2best;                                                   // c2 Ergebnis
            // SWR = (1 + r) / (1 − r). For example, r = 0.2 gives 1.2 / 0.8 = 1.5.
            vswr[3] = (1 + rbest) / (1 - rbest);                                // SWR Ergebnis
            return vswr;
        }

        /// <summary>
        /// Evaluates two L networks: first with C2 fixed at c2min while C1 and L are varied, then
        /// with C1 fixed at c2min while C2 runs over the C1 range in dc1 steps. Both passes share
        /// one best result.
        /// </summary>
        public static double[] setLGlied(double f, double rg, double xg, double re, double xe, CTunerDat ctd)
        {
            double c1min = ctd.C1min;                                      // minimaler C1
            double dc1 = ctd.dC1;                                          // Stufe C1
            double c1max = ctd.C1max;                                      // maximaler C1
            double lmin = ctd.Lmin;                                        // minimales L
            double dl = ctd.dL;                                            // Stufe
            double lmax = ctd.Lmax;                                        // maximales L
            double c2min = ctd.C2min;                                      // minimaler C2
            double dc2 = ctd.dC2;                                          // Stufe C2
            double c2max = ctd.C2max;                                      // maximaler C2
            double ql = ctd.QL;                                            // Güte QL

            double rmin = 1;                                               // bestes Ergebnis bisher
            double rbest = 1;                                              // bester Anpassfaktor
            double c1best = 0;                                             // c1 dafür
            double lbest = 0;                                              // l dafür
            double c2best = 0;                                             // c2 dafür

            double _l = lmin;
            double _c2 = c2min;

            while (_l <= lmax)
            {
                double _c1 = c1min;
                while (_c1 <= c1max)
                {
                    rmin = getRFE(f, _l, _c1, _c2, ql, rg, xg, re, xe);     // berechneter Wert
                    if (rmin < rbest)                                          // wenn besser als der beste bisher gefundene, abspeichern
                    {
                        rbest = rmin;
                        c1best = _c1;
                        lbest = _l;
                        c2best = _c2;
                    }
                    _c1 = _c1 + dc1;                                            // Schrittweite für C1
                }
                _l = _l + dl;                                                   // Schrittweite für L

            }

            // Jetzt Kondensator auf der anderen Seite
            _l = lmin;
            double _c1fix = c2min;
            while (_l <= lmax)
            {
                _c2 = c1min;
                while (_c2 <= c1max)
                {
                    rmin = getRFE(f, _l, _c1fix, _c2, ql, rg, xg, re, xe);  // berechneter Wert
                    if (rmin < rbest)                                          // wenn besser als der beste bisher gefundene, abspeichern
                    {
                        rbest = rmin;
                        c1best = _c1fix;
                        lbest = _l;
                        c2best = _c2;
                    }
                    _c2 = _c2 + dc1;                                            // Schrittweite wie C1
                }
                _l = _l + dl;                                                   // Schrittweite für L
            }
            // In this method the replacement value is 0.0001, which differs from the Collins
            // search.
            if (lbest == 0)                                                    // L=0 geht nicht
                lbest = 0.0001;


            double[] vswr = new double[4];                                      // Rückgabewert mit 4 Elementen
            vswr[0] = c1best;                                                   // C1 Ergebnis
            vswr[1] = lbest;                                                    // L Ergebnis
            vswr[2] = c2best;                                                   // c2 Ergebnis
            vswr[3] = (1 + rbest) / (1 - rbest);                                // SWR Ergebnis
            return vswr;

        }
    }
}
