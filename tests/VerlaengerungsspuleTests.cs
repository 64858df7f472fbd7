/*
 * Checks CK's array arithmetic against hand-worked complex results, then saves a CConfig with
 * CPersistenz to a temporary file and loads it back.
 */
using System.IO;
using System.Runtime.Serialization;
using Verlängerungsspule;
using Xunit;

namespace Tests
{
    public class VerlaengerungsspuleTests
    {
        [Fact]
        public void CKComputesWithComplexNumbers()
        {
            double[] a = { 3, 4 };
            double[] b = { 1, -2 };
            Assert.Equal(new double[] { 4, 2 }, CK.addN(a, b));
            Assert.Equal(new double[] { 2, 6 }, CK.subN(a, b));
            Assert.Equal(new double[] { 11, -2 }, CK.multN(a, b));
            // Worked: (3+4i)/(1-2i) = (3+4i)(1+2i)/5 = (-5+10i)/5 = -1+2i.
            Assert.Equal(new double[] { -1, 2 }, CK.divN(a, b));
            // 1/(3+4i) = (3-4i)/25, so the parts are compared with a tolerance rather than
            // exactly.
            double[] inv = CK.invN(a);
            Assert.Equal(0.12, inv[0], 1e-12);
            Assert.Equal(-0.16, inv[1], 1e-12);
            Assert.Equal(new double[] { -3, -4 }, CK.negN(a));
            // Two equal impedances in parallel give half of one.
            Assert.Equal(new double[] { 1.5, 2 }, CK.parN(a, a));
        }

        [Fact]
        public void ACConfigSavedWithCPersistenzLoadsBack()
        {
            CConfig cfg = new CConfig { F = "3,6", L = "40", res = true };
            string path = Path.GetTempFileName();
            CPersistenz.saveObject(cfg, path);
            CConfig back = (CConfig)CPersistenz.loadObject(path);
            // A file that holds another class, here an antenna of 001, is not loaded.
            CPersistenz.saveObject(new DipolCalculator.CAntenne(), path);
            // The same path is reused, so this load reads only the second object.
            Assert.Throws<SerializationException>(() => CPersistenz.loadObject(path));
            // The file is deleted before the assertions below, so a failing assertion leaves no
            // temp file behind; QL1 was never set and must come back null.
            File.Delete(path);
            Assert.Equal("3,6", back.F);
            Assert.Equal("40", back.L);
            Assert.True(back.res);
            Assert.Null(back.QL1);
        }
    }
}
