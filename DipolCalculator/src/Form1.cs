/*
 * Builds the calculator window in code and keeps one CAntenne as the state behind it. Inputs flow
 * from the text boxes and the frequency cells into that antenna (takeInputs). calcBand then gets
 * the feed impedance from CDipol and the tuner setting from CTPHP, and writes both into the row's
 * cells. Loading replaces the antenna and redraws every field; saving first copies the screen into
 * it. Cells are found by the name "band.column", and column 1 holds the frequency.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DipolCalculator
{
    /// <summary>
    /// Main window: antenna length, wire diameter and tuner above the band table of CMatrix.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Index 0 is empty, so a tuner result of type 0 leaves the Typ cell blank; 1 to 4 name the
        /// circuits.
        /// </summary>
        private static string[] typen = { "", "HP1", "TP1", "HP2", "TP2" };
        private CAntenne ant = new CAntenne();
        private TextBox tbLength, tbD;
        private ComboBox cbTuner;

        public Form1()
        {
            Text = "DipolCalculator";
            ClientSize = new Size(790, 420);
            tbLength = addInput("Länge (m)", "tbLength", 10);
            tbD = addInput("d (mm)", "tbD", 150);
            Controls.Add(new Label { Text = "Tuner", Bounds = new Rectangle(290, 13, 40, 20) });
            cbTuner = new ComboBox { Name = "cbTuner", Bounds = new Rectangle(335, 10, 120, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(cbTuner);
            addButton("Berechnen", "btCalc", 480, delegate { takeInputs(); for (int i = 1; i <= 11; i++) calcBand(i); });
            addButton("Laden", "btLoad", 580, delegate { load(); });
            addButton("Speichern", "btSave", 680, delegate { save(); });
            // showAntenne writes into the cells 1.1 to 11.1, so the table has to be built before
            // it runs.
            CMatrix.createMatrix(0, 40, this);
            showAntenne();
        }

        private TextBox addInput(string text, string name, int x)
        {
            Controls.Add(new Label { Text = text, Bounds = new Rectangle(x, 13, 65, 20) });
            TextBox tb = new TextBox { Name = name, Bounds = new Rectangle(x + 70, 10, 50, 20) };
            Controls.Add(tb);
            return tb;
        }

        private void addButton(string text, string name, int x, EventHandler click)
        {
            Button bt = new Button { Text = text, Name = name, Bounds = new Rectangle(x, 8, 90, 25) };
            bt.Click += click;
            Controls.Add(bt);
        }

        /// <summary>
        /// The antenna's frequency of band i, F1 to F11.
        /// </summary>
        private static PropertyInfo fProperty(int i)
        {
            return typeof(CAntenne).GetProperty("F" + i);
        }

        private void showAntenne()
        {
            tbLength.Text = ant.Length.ToString();
            tbD.Text = ant.d.ToString();
            // Clearing first keeps the list from growing on every load.
            cbTuner.Items.Clear();
            foreach (CTunerDat t in ant.TunerDats) cbTuner.Items.Add(t.Name);
            cbTuner.SelectedIndex = ant.nrTun;
            for (int i = 1; i <= 11; i++)
                Controls[i + ".1"].Text = fProperty(i).GetValue(ant, null).ToString();
        }

        private void takeInputs()
        {
            ant.Length = Convert.ToDouble(tbLength.Text);
            ant.d = Convert.ToDouble(tbD.Text);
            ant.nrTun = cbTuner.SelectedIndex;
            for (int i = 1; i <= 11; i++)
            {
                string f = Controls[i + ".1"].Text;
                if (f != "") fProperty(i).SetValue(ant, Convert.ToDouble(f), null);
            }
        }

        /// <summary>
        /// Without a feed line the tuner sees the antenna itself, so Re and Xe equal Ra and Xa.
        /// </summary>
        private void calcBand(int i)
        {
            // Old results go first, so a row whose frequency is empty or whose impedance cannot be
            // found ends up blank.
            for (int k = 2; k <= 9; k++) Controls[i + "." + k].Text = "";
            Control tf = Controls[i + ".1"];
            if (tf.Text == "") return;
            // Returns the frequency cell to the normal window colour, whatever colour it had been
            // given.
            tf.BackColor = SystemColors.Window;
            double f = (double)fProperty(i).GetValue(ant, null);
            // Half the length is one leg of the centre-fed dipole, and π·d²/4 is the cross-section
            // of a round wire; e.g. d = 2 gives π ≈ 3.14.
            if (!CDipol.setZant(f, 20, ant.Length / 2, Math.PI * ant.d * ant.d / 4)) return;
            double ra = CDipol.getRs();
            double xa = CDipol.getXs();
            // Uses the tuner picked in the combo box: nrTun indexes TunerDats the same way
            // SelectedIndex indexes the combo items.
            double[] rv = CTPHP.tuneBank(f, ra, xa, ant.TunerDats[ant.nrTun]);
            Controls[i + ".2"].Text = rv[2].ToString("0.00");
            Controls[i + ".3"].Text = typen[(int)rv[3]];
            Controls[i + ".4"].Text = rv[0].ToString("0.00");
            Controls[i + ".5"].Text = rv[1].ToString("0.0");
            Controls[i + ".6"].Text = Controls[i + ".8"].Text = ra.ToString("0.0");
            Controls[i + ".7"].Text = Controls[i + ".9"].Text = xa.ToString("0.0");
        }

        /// <summary>
        /// Called by CMatrix on a double-click on the Typ cell of band point.
        /// </summary>
        public void myHandler(int point, string text, Label lab)
        {
            // All inputs are read first, so this one band is computed from what is on screen now;
            // the other rows keep their cells.
            takeInputs();
            calcBand(point);
        }

        private void load()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // The loaded antenna replaces the old one completely; a file holding any other class
            // throws before ant is assigned.
            ant = (CAntenne)CPersistenz.loadObject(dlg.FileName);
            showAntenne();
            for (int i = 1; i <= 11; i++) calcBand(i);
        }

        private void save()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // The screen is copied into the antenna only after the dialog is confirmed, so
            // cancelling changes nothing.
            takeInputs();
            CPersistenz.saveObject(ant, dlg.FileName);
        }
    }
}
