/*
 * Checks CKark's integral and impedance helpers against fixed expected values; a double third
 * argument to Assert.Equal is an absolute tolerance, an int one a number of decimal places.
 */
using KARK;
using Xunit;

namespace Tests
{
    public class KARKTests
    {
        [Fact]
        public void SiAndCiIntegrateSineAndCosine()
        {
            // Rectangle sums in steps of 0.01 (Si(1) = 0.9461, Ci(1) = 0.3374 exactly).
            Assert.Equal(0.9469, CKark.Si(1), 0.0001);
            Assert.Equal(0.3397, CKark.Ci(1), 0.0001);
        }

        [Fact]
        public void AHalfWaveDipoleHasAbout73PlusJ42Ohm()
        {
            Assert.Equal(73.1, CKark.getRs(0.25), 0.5);
            Assert.Equal(42.5, CKark.getXs(0.25, 20, 2), 0.5);
        }

        [Fact]
        public void GetRsnAndGetXsnGiveTheSameForOneHalfWave()
        {
            // Ties getRsn(1) to getRs(0.25), so the two ways of computing it must agree within
            // 0.1.
            Assert.Equal(CKark.getRs(0.25), CKark.getRsn(1), 0.1);
            Assert.Equal(42.5, CKark.getXsn(1), 0.5);
            // Only n from 1 to 10 has a branch.
            Assert.Equal(0.0, CKark.getRsn(11), 9);
        }
    }
}
