using System;
using Kabelrechner;
using Xunit;

namespace Tests
{
    public class KabelrechnerTests
    {
        // A lossless 50 Ω quarter-wave line: y11 = y22 = 0, y12 = y21 = j/50 S, with no series
        // reactance at either end.
        private static double[] quarterWave(double ra)
        {
            return CGauss.getBP(50, 0, ra, 0, 0, 0, 0, 0.02, 0, 0.02, 0, 0);
        }

        [Fact]
        public void GetBPThroughAMatchedLosslessLineTransfersAllPower()
        {
            double[] bp = quarterWave(50);
            Assert.Equal(1.0, bp[0], 6);
            Assert.Equal(0.0, bp[1], 6);
            Assert.Equal(0.0, bp[2], 6);
        }

        [Fact]
        public void GetBPThroughAMismatchedLineReflects()
        {
            // 100 Ω becomes 25 Ω at the input: |ρ| = 1/3 at both ends, 8/9 of the power arrives.
            double[] bp = quarterWave(100);
            Assert.Equal(8.0 / 9.0, bp[0], 6);
            Assert.Equal(1.0 / 3.0, bp[1], 6);
            Assert.Equal(1.0 / 3.0, bp[2], 6);
        }

        [Fact]
        public void GetUGivesTheVoltagesAtBothCableEnds()
        {
            quarterWave(100);
            double[] u = CGauss.getU(1, 50, 0, 100, 0);
            // The source voltage for 1 (kW) on 50 Ω is e. The 1000 Ω probe lies in parallel with what
            // each end sees: 25 Ω at the input; 100 Ω at the load end, which the line turns into
            // zin = 50² / (100 ∥ 1000) at the input, so that U2 = e·50 / (50 + zin).
            double e = Math.Sqrt(4 * 50 * 1000.0);
            double rp = 25 * 1000 / 1025.0;
            double zin = 2500 / (100 * 1000 / 1100.0);
            Assert.Equal(e * rp / (50 + rp), u[0], 3);
            Assert.Equal(e * 50 / (50 + zin), u[1], 3);
        }
    }
}
