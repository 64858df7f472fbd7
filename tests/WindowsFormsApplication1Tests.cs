using System;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class WindowsFormsApplication1Tests
    {
        [Fact]
        public void GetVpStampsTheSourceReactanceLikeTheLoadReactance()
        {
            // A near-short two-port: source 50 + j20 into a load 50 - j10 gives 4·50·50 / (100² + 10²).
            double vp = CGauss.getVp(50, 20, 50, -10, 1e6, 0, -1e6, 0, -1e6, 0, 1e6, 0);
            Assert.Equal(10000.0 / 10100.0, vp, 3);
        }

        [Fact]
        public void CalcEvaluatesAVbExpressionAndReportsCompileErrors()
        {
            // Needs the vbnc of stubs/ on PATH.
            Assert.Equal(Math.Sqrt(2) * 9, CCalculator.Calc("Sqrt(2)*3^2"), 9);
            ApplicationException e = Assert.Throws<ApplicationException>(() => CCalculator.Calc("2*"));
            Assert.Contains("BC30201", e.Message);
        }

        [Fact]
        public void TKopplerInitStartsItsSearchAtZero()
        {
            Assert.Equal(0.0, CTKoppler.init(0.05, 0.06, 0.03), 9);
        }
    }
}
