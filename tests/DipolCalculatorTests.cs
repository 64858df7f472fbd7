/*
 * Exercises the dipole calculator through its real form and through the static helpers CDipol,
 * CTPHP, CSpecial and CPersistenz. The form tests fill in the inputs, press the buttons in code
 * and read the band cells by their "band.column" names. The assembly attribute below makes every
 * test in the assembly run one after another. The static state of these helpers and the
 * process-wide current directory used by C_MCITests depend on that.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DipolCalculator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DipolCalculatorTests
    {
        private static Form1 openForm()
        {
            Form1 form = new Form1();
            form.Show();
            // The tuner is then chosen by its name, which works because the combo box lists the
            // Name of each tuner.
            form.Controls["tbLength"].Text = "40";
            ((ComboBox)form.Controls["cbTuner"]).SelectedItem = "Jonas";
            return form;
        }

        private static string cell(Form1 form, int band, int col)
        {
            return form.Controls[band + "." + col].Text;
        }

        [Fact]
        public void BerechnenFillsTheBandTableAndAnEmptyFCellLeavesOnlyItsRowEmpty()
        {
            using (Form1 form = openForm())
            {
                // Only band 5 loses its frequency, so its row must stay blank while the rows
                // around it are filled.
                form.Controls["5.1"].Text = "";
                ((Button)form.Controls["btCalc"]).PerformClick();
                // Columns 6 and 7 must repeat 8 and 9, because the form writes the same resistance
                // and reactance into both pairs.
                foreach (int band in new[] { 2, 4, 6, 10 })
                {
                    double swv = Convert.ToDouble(cell(form, band, 2));
                    Assert.InRange(swv, 1.0, 3.0);
                    Assert.Contains(cell(form, band, 3), new[] { "HP1", "TP1" });
                    Assert.True(Convert.ToDouble(cell(form, band, 4)) > 0);
                    Assert.True(Convert.ToDouble(cell(form, band, 5)) > 0);
                    Assert.Equal(cell(form, band, 8), cell(form, band, 6));
                    Assert.Equal(cell(form, band, 9), cell(form, band, 7));
                }
                // A 40 m dipole is fed at its centre: at 3.65 MHz each 20 m leg is 0.243 wavelengths.
                Assert.Equal(68.1, Convert.ToDouble(cell(form, 2, 8)), 1);
                Assert.Equal(-7.9, Convert.ToDouble(cell(form, 2, 9)), 1);
                Assert.Equal(3734.9, Convert.ToDouble(cell(form, 4, 8)), 1);
                Assert.Equal(823.6, Convert.ToDouble(cell(form, 4, 9)), 1);
                for (int col = 2; col <= 9; col++) Assert.Equal("", cell(form, 5, col));
                Assert.NotEqual("", cell(form, 6, 8));
                // Each leg of a 50 m dipole at 50 MHz is 4.17 wavelengths, beyond what setZant folds.
                form.Controls["tbLength"].Text = "50";
                ((Button)form.Controls["btCalc"]).PerformClick();
                for (int col = 2; col <= 9; col++) Assert.Equal("", cell(form, 11, col));
            }
        }

        [Fact]
        public void MyHandlerRecomputesOnlyTheEditedBand()
        {
            using (Form1 form = openForm())
            {
                ((Button)form.Controls["btCalc"]).PerformClick();
                string band3 = cell(form, 3, 8);
                Assert.NotEqual(cell(form, 6, 8), cell(form, 4, 8));
                form.Controls["4.1"].Text = "14,15";
                form.Controls["4.1"].BackColor = Color.Pink;
                form.myHandler(4, cell(form, 4, 3), (Label)form.Controls["4.3"]);
                // Row 4 must now show in every result column what row 6 shows, and the pink cell
                // is back to the window colour because calcBand resets it.
                for (int col = 2; col <= 9; col++) Assert.Equal(cell(form, 6, col), cell(form, 4, col));
                Assert.Equal(SystemColors.Window, form.Controls["4.1"].BackColor);
                Assert.Equal(band3, cell(form, 3, 8));
            }
        }

        [Fact]
        public void SetZantFindsNoImpedanceBeyondFourWavelengths()
        {
            Assert.True(CDipol.setZant(28.5, 10, 40, Math.PI));
            Assert.False(CDipol.setZant(50.0, 10, 40, Math.PI));
        }

        [Fact]
        public void TuneBankSweepsTheWholeCapacitorRangeOfTheSeededLdgTuner()
        {
            // Index 1 of a new antenna's tuner list is taken, and TP1 is switched on before
            // tuning.
            CTunerDat ldg = new CAntenne().TunerDats[1];
            ldg.TP1 = true;
            // 68 Ω at 3.65 MHz take about 390 pF, far above the tuner's 15 pF minimum.
            double[] rv = CTPHP.tuneBank(3.65, 68.1, -7.9, ldg);
            Assert.InRange(rv[1], 300.0, 500.0);
            Assert.InRange(rv[2], 1.0, 1.2);
        }

        [Fact]
        public void AnAntennaSavedWithCPersistenzLoadsBack()
        {
            CAntenne ant = new CAntenne();
            ant.Length = 40.5;
            ant.nrTun = 3;
            ant.F3 = 5.4;
            string path = Path.GetTempFileName();
            CPersistenz.saveObject(ant, path);
            CAntenne back = (CAntenne)CPersistenz.loadObject(path);
            // A file that holds another class, here the settings of 007, is not loaded.
            CPersistenz.saveObject(new Verlängerungsspule.CConfig(), path);
            Assert.Throws<SerializationException>(() => CPersistenz.loadObject(path));
            // back was read before the path was overwritten, so it can still be checked after the
            // file is gone.
            File.Delete(path);
            Assert.Equal(40.5, back.Length);
            Assert.Equal(5.4, back.F3);
            // nrTun = 3 survives the round trip and still points at the tuner named Jonas.
            Assert.Equal("Jonas", back.TunerDats[back.nrTun].Name);
            Assert.Equal(ant.FeederDats.Count, back.FeederDats.Count);
        }

        [Theory]
        [InlineData(0.0, 25.0)]     // a line of length 0 hands RG through
        [InlineData(7.5, 100.0)]    // a lossless quarter-wave line at 10 MHz gives Zw²/RG
        public void CSpecialGetZAGivesTheImpedanceBehindTheCable(double length, double expected)
        {
            // 7.5 m is a quarter of the 30 m wavelength at 10 MHz, and 50² / 25 = 100 Ω.
            CSpecial.setCable(10.0, 50.0, length, 1.0, 0.0);
            double[] za = CSpecial.getZA(25.0);
            Assert.Equal(expected, za[0], 3);
            Assert.Equal(0.0, za[1], 3);
        }
    }
}
