using System;
using System.Drawing;
using System.Numerics;
using DipolCalculator;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class WindowsFormsApplication1Tests
    {
        /// <summary>
        /// A circuit at 10 MHz with a 50 Ω source and the load re + j·xe (Ω).
        /// </summary>
        private static CCircuit circuit(string re, string xe)
        {
            CCircuit c = new CCircuit { FM = "10", RE = re, XE = xe };
            CDevice rg = new CDevice { Typ = "RG" };
            rg.Parameters.Add(new CParameter("R", 50));
            c.Devices.Add(rg);
            return c;
        }

        /// <summary>
        /// Reactance in Ω at 10 MHz of a placed L (µH) or C (pF).
        /// </summary>
        private static Complex x(CDevice d)
        {
            double w = 2 * Math.PI * 10;
            double v = d.Parameters[0].PValue;
            return new Complex(0, d.Typ == "L" ? w * v : -1e6 / (w * v));
        }

        private static Complex par(Complex a, Complex b)
        {
            return a * b / (a + b);
        }

        private static void assertMatched(Complex zin)
        {
            Assert.Equal(50.0, zin.Real, 0);
            Assert.Equal(0.0, zin.Imaginary, 0);
        }

        [Fact]
        public void SetSSK1PlacesASeriesCAndAShuntLForAResistiveLoad()
        {
            CCircuit c = circuit("100", "0");
            CBW.calcBW(c);
            CBW.setSSK1(c);
            Assert.Equal(3, c.Devices.Count);
            Assert.Equal("C", c.Devices[1].Typ);
            Assert.Equal("E", c.Devices[1].Dir);
            Assert.Equal(318.3, c.Devices[1].Parameters[0].PValue, 1);
            Assert.Equal("L", c.Devices[2].Typ);
            Assert.Equal("S", c.Devices[2].Dir);
            Assert.Equal(1.59, c.Devices[2].Parameters[0].PValue, 2);
        }

        [Theory]
        [InlineData(1, "C", "L")]
        [InlineData(2, "L", "C")]
        public void SetSSKMatchesAComplexLoadToRG(int var, string series, string shunt)
        {
            CCircuit c = circuit("100", "50");
            CBW.calcBW(c);
            if (var == 1) CBW.setSSK1(c); else CBW.setSSK2(c);
            Assert.Equal(series, c.Devices[1].Typ);
            Assert.Equal(shunt, c.Devices[2].Typ);
            // The shunt part sits on the load side of the series part.
            assertMatched(x(c.Devices[1]) + par(x(c.Devices[2]), new Complex(100, 50)));
        }

        [Theory]
        [InlineData(1, "C", "L")]
        [InlineData(2, "L", "C")]
        public void SetPSKMatchesALoadBelowRG(int var, string shunt, string series)
        {
            CCircuit c = circuit("25", "10");
            CBW.calcBW(c);
            if (var == 1) CBW.setPSK1(c); else CBW.setPSK2(c);
            Assert.Equal(shunt, c.Devices[1].Typ);
            Assert.Equal("N", c.Devices[1].Dir);
            Assert.Equal(series, c.Devices[2].Typ);
            // The shunt part sits on the source side of the series part.
            assertMatched(par(x(c.Devices[1]), x(c.Devices[2]) + new Complex(25, 10)));
        }

        [Fact]
        public void SetSSKPlacesNoDeviceWhereNoSeriesCircuitMatches()
        {
            CCircuit c = circuit("25", "0");
            CBW.calcBW(c);
            CBW.setSSK1(c);
            Assert.Single(c.Devices);
        }

        [Fact]
        public void InitCollinsPlacesAPiNetworkThatMatchesTheLoad()
        {
            CCircuit c = circuit("100", "50");
            double qb = CCollins.initCollins(c, 1);
            // The least Q for 100 + j50 Ω (parallel 125 Ω) on 50 Ω is √1.5; ix adds one.
            Assert.Equal(Math.Sqrt(1.5) + 1, qb, 6);
            Assert.Equal(4, c.Devices.Count);
            Complex load = new Complex(100, 50);
            assertMatched(par(x(c.Devices[1]), x(c.Devices[2]) + par(x(c.Devices[3]), load)));
            // Past QBmax (25) it falls back to the least Q and builds the circuit with it.
            CCircuit high = circuit("100", "50");
            Assert.Equal(Math.Sqrt(1.5), CCollins.initCollins(high, 30), 6);
            CCircuit least = circuit("100", "50");
            CCollins.initCollins(least, 0);
            Assert.Equal(least.Devices[1].Parameters[0].PValue, high.Devices[1].Parameters[0].PValue);
        }

        [Fact]
        public void GetVpStampsTheSourceReactanceLikeTheLoadReactance()
        {
            // A near-short two-port: source 50 + j20 into a load 50 - j10 gives 4·50·50 / (100² + 10²).
            double vp = CGauss.getVp(50, 20, 50, -10, 1e6, 0, -1e6, 0, -1e6, 0, 1e6, 0);
            Assert.Equal(10000.0 / 10100.0, vp, 3);
            // With no reactance at either end, 50 Ω into 50 Ω pass all power.
            Assert.Equal(1.0, CGauss.getVp(50, 0, 50, 0, 1e6, 0, -1e6, 0, -1e6, 0, 1e6, 0), 3);
        }

        [Fact]
        public void InitTransEndsAlsoWhereTheLineCannotReachRG()
        {
            // 10 MHz, a 50 Ω line into 100 Ω: its input resistance stays between 25 and 100 Ω.
            double f = 2 * Math.PI * 10 / 1000;
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                // The first call starts at lt = 0 and ends at once; the second matches 50 Ω.
                CKabel.initTrans(f, 0.05, 0.1, 0, 50, 1, 0);
                CKabel.initTrans(f, 0.05, 0.1, 0, 50, 1, 0);
                CKabel.initTrans(f, 0.2, 0.1, 0, 50, 1, 0);
            });
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(10000));
        }

        [Fact]
        public void GetSWRGivesTheStandingWaveRatio()
        {
            Assert.Equal(2.0, CGauss.getSWR50(0.1, 0), 9);
            Assert.Equal(2.0, CGauss.getSWR_Ant(50, 100, 0), 9);
            // 50 + j50 on 50 Ω: |ρ| = 50 / |100 + j50|.
            double rho = 50 / Math.Sqrt(100 * 100 + 50 * 50);
            Assert.Equal((1 + rho) / (1 - rho), CGauss.getSWR_Ant(50, 50, 50), 9);
        }

        private static void assertClickMarks(Action<Graphics, double> drawGlied, params int[] xy)
        {
            using (Bitmap bm = new Bitmap(480, 160))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.White);
                    drawGlied(g, 2 * Math.PI * 10 / 1000);
                }
                for (int i = 0; i < xy.Length; i += 2)
                    Assert.Equal(HamVNAS2.CDrawPlus.clrClick.ToArgb(), bm.GetPixel(xy[i], xy[i + 1]).ToArgb());
            }
        }

        [Fact]
        public void PiKopplerGivesTheLeastQAndDrawsItsThreeParts()
        {
            Assert.Equal(Math.Sqrt(3), CPiKoppler.init(0.2, 0.05, 0), 9);
            Assert.Equal(1.0, CPiKoppler.init(0.05, 0.1, 0), 9);
            CPiKoppler.init(0.05, 0.2, 0.1);
            CPiKoppler.calcValues(3);
            // L at (200, 40), the capacitors at (120, 80) and (280, 80): each has its click mark.
            assertClickMarks(CPiKoppler.drawGlied, 200, 40, 120, 80, 280, 80);
        }

        [Fact]
        public void TKopplerInitStartsItsSearchAtZero()
        {
            Assert.Equal(0.0, CTKoppler.init(0.05, 0.06, 0.03), 9);
        }

        [Fact]
        public void TKopplerNeedsTheLoadTransformedPastRGAndDrawsItsThreeParts()
        {
            // 20 Ω up to 50 Ω needs 20·(1 + q²) ≥ 50, so the search stops at the first q ≥ √1.5.
            Assert.InRange(CTKoppler.init(0.05, 0.02, 0), Math.Sqrt(1.5), Math.Sqrt(1.5) + 0.001);
            Assert.Equal("Koppler ist nicht realisierbar!", CTKoppler.calcValues(0.5));
            Assert.Equal("", CTKoppler.calcValues(2));
            // Shunt L at (200, 80), series capacitors at (120, 40) and (280, 40).
            assertClickMarks(CTKoppler.drawGlied, 200, 80, 120, 40, 280, 40);
        }

        [Fact]
        public void GetKInterpolatesTheCoilFactorTable()
        {
            Assert.Equal(0.90, CTab.getK(0.25), 9);
            Assert.Equal(0.0, CTab.getK(5.0), 9);
        }

        [Fact]
        public void MPIsTheCountOfSweepStepsAndSetsTheStep()
        {
            CCircuit c = new CCircuit();
            Assert.Equal("9900", c.MP);
            c.MP = "990";
            Assert.Equal(0.1, Convert.ToDouble(c.DF), 9);
            c.MP = "0";
            Assert.Equal(0.01, Convert.ToDouble(c.DF), 9);
            c.DF = "0";
            Assert.Equal("9900", c.MP);
        }

        [Fact]
        public void DFkcIsTheStepInKilohertz()
        {
            CCircuit c = new CCircuit();
            Assert.Equal(10.0, Convert.ToDouble(c.DFkc), 9);
            c.DFkc = "5";
            Assert.Equal(0.005, Convert.ToDouble(c.DF), 9);
        }

        [Fact]
        public void CalcEvaluatesAVbExpressionAndReportsCompileErrors()
        {
            // Needs the vbnc of stubs/ on PATH.
            Assert.Equal(Math.Sqrt(2) * 9, CCalculator.Calc("Sqrt(2)*3^2"), 9);
            ApplicationException e = Assert.Throws<ApplicationException>(() => CCalculator.Calc("2*"));
            Assert.Contains("BC30201", e.Message);
        }
    }
}
