/*
 * Runs six self-contained demonstrations in a fixed order. Each calls into one library and either
 * prints numbers to the console or draws into a bitmap that is saved as PNG. For drawing libraries
 * with a static Graphics field, that field is set in a using statement, so every draw call in the
 * block uses the bitmap and the Graphics is disposed at the end. Nothing is passed between
 * examples.
 */
using System;
using System.Drawing;
using System.IO;
using DipolCalculator;

namespace Examples
{
    /// <summary>
    /// One short example for each library (002 to 007); drawings go to PNG files next to the program.
    /// </summary>
    static class Program
    {
        static string png(string name)
        {
            // BaseDirectory is the program's folder, not the current directory, so the PNG files
            // land beside the executable wherever it is started from.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        static void Main()
        {
            // UTF-8 without a byte-order mark lets Ω and λ reach the console.
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            example002();
            example003();
            example004();
            example005();
            example006();
            example007();
        }

        // 002: the L network for 50 Ω into 100 + j50 Ω at 10 MHz, and a pi coupler drawn.
        static void example002()
        {
            var circ = new WindowsFormsApplication1.CCircuit { FM = "10", RE = "100", XE = "50" };
            var rg = new WindowsFormsApplication1.CDevice { Typ = "RG" };
            rg.Parameters.Add(new CParameter("R(Ω)", 50));
            circ.Devices.Add(rg);
            // The two calls run in this order on the same circuit object; the loop below then
            // prints every device except the RG one with its first parameter.
            WindowsFormsApplication1.CBW.calcBW(circ);
            WindowsFormsApplication1.CBW.setSSK1(circ);
            Console.WriteLine("002 L-Glied für RG 50 Ω, Last 100 + j50 Ω, 10 MHz:");
            foreach (var dev in circ.Devices)
                if (dev.Typ != "RG")
                    Console.WriteLine("  " + dev.Typ + " (" + dev.Dir + ") " + dev.Parameters[0].PName + " = " + dev.Parameters[0].PValue.ToString("0.##"));

            // 2π·10/1000 ≈ 0.0628: the 10 MHz is scaled by 1/1000, like the 50, 200 and 100 Ω
            // passed to init as 0.05, 0.2 and 0.1.
            double om = 2 * Math.PI * 10 / 1000;
            // init gives the least Q, where the input capacitor vanishes; one more gives all three parts.
            double qb = WindowsFormsApplication1.CPiKoppler.init(0.05, 0.2, 0.1) + 1;
            // calcValues and drawGlied take no impedances, so they work from what init was given.
            WindowsFormsApplication1.CPiKoppler.calcValues(qb);
            using (Bitmap bm = new Bitmap(480, 160))
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                WindowsFormsApplication1.CPiKoppler.drawGlied(g, om);
                bm.Save(png("pikoppler.png"));
            }
            Console.WriteLine("002 Pi-Koppler 50 Ω auf 200 + j100 Ω, QB = " + qb.ToString("0.##") + ": pikoppler.png");
        }

        // 003: pins of a device standing north, and symbols with a wire on the raster.
        static void example003()
        {
            var r = new HamVNAS2.CDevice("R", 100, 100, "N", 1);
            Console.WriteLine("003 R bei (100, 100) nach N: J = (" + r.XJ + ", " + r.YJ + "), K = (" + r.XK + ", " + r.YK + ")");
            using (Bitmap bm = new Bitmap(440, 160))
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                // drawRaster takes only the Graphics, so it draws as many nodes as these static
                // counts say; they stay set for later callers.
                HamVNAS2.CNodes.nX = 19;
                HamVNAS2.CNodes.nY = 7;
                HamVNAS2.CDrawPlus.drawRaster(g);
                HamVNAS2.CDrawPlus.drawDevice("R", 80, 40, "E", 1, 1, g, 1, 50, 0, 0, "", 2);
                HamVNAS2.CDrawPlus.drawDevice("C", 180, 40, "E", 1, 1, g, 1, 100, 0, 0, "", 2);
                HamVNAS2.CDrawPlus.drawDevice("L", 260, 80, "N", 1, 1, g, 1, 2.2, 0, 0, "", 2);
                HamVNAS2.CDrawPlus.drawDevice("ZA", 340, 80, "E", 1, 1, g, 0, 50, -25, 636.6, "", 2);
                // The wire starts at x = 120, the east lead end of the resistor centred at 80.
                HamVNAS2.CDrawPlus.drawWire(120, 40, 160, 40, 1, 1, g);
                bm.Save(png("hamvnas2.png"));
            }
            Console.WriteLine("003 R, C, L, ZA und Raster: hamvnas2.png");
        }

        // 004: a lossless 50 Ω quarter-wave line between 50 Ω and 100 Ω (Y parameters in S).
        static void example004()
        {
            // 0.02 S equals 1/50 Ω, the 50 Ω of the line.
            double[] bp = Kabelrechner.CGauss.getBP(50, 0, 100, 0, 0, 0, 0, 0.02, 0, 0.02, 0, 0);
            Console.WriteLine("004 getBP: Leistung " + bp[0].ToString("0.000") + ", Reflexion aus " + bp[1].ToString("0.000") + ", ein " + bp[2].ToString("0.000"));
            double[] u = Kabelrechner.CGauss.getU(1, 50, 0, 100, 0);
            Console.WriteLine("004 getU: U1 = " + u[0].ToString("0.0") + ", U2 = " + u[1].ToString("0.0"));
        }

        // 005: a half-wave dipole, and its resistance over length as a short curve.
        static void example005()
        {
            double rs = KARK.CKark.getRs(0.25);
            double xs = KARK.CKark.getXs(0.25, 20, 2);
            Console.WriteLine("005 Halbwellendipol: " + rs.ToString("0.0") + " + j" + xs.ToString("0.0") + " Ω");
            using (Bitmap bm = new Bitmap(300, 200))
            using (KARK.CDrawPlus.g = Graphics.FromImage(bm))
            {
                KARK.CDrawPlus.fillRec(0, 0, 300, 200, Color.White);
                for (int i = 1; i < 25; i++)
                {
                    // Each step draws the segment from h0 = h − 0.005 to h, 12 pixels wide, so x
                    // runs from 0 to 288 while h/λ goes from 0.2 to 0.32. y = 190 − Rs gives one
                    // ohm per pixel, upwards from near the bottom.
                    double h = 0.2 + i * 0.005, h0 = h - 0.005;
                    KARK.CDrawPlus.drawLine(i * 12 - 12, 190 - (float)KARK.CKark.getRs(h0), i * 12, 190 - (float)KARK.CKark.getRs(h), 1, Color.Blue);
                }
                // The red point sits at x = 120, where i = 10 gives h = 0.2 + 10·0.005 = 0.25, the
                // same h/λ as rs above.
                KARK.CDrawPlus.drawPoint(120, 190 - (float)rs, 3, Color.Red);
                KARK.CDrawPlus.drawText("Rs(h/λ)", 10, 10, 10, Color.Black);
                bm.Save(png("kark.png"));
            }
            Console.WriteLine("005 Rs von h/λ = 0,2 bis 0,32: kark.png");
        }

        // 006: points, lines, a text and a filled rectangle.
        static void example006()
        {
            using (Bitmap bm = new Bitmap(200, 100))
            using (Spule.CDrawPlus.g = Graphics.FromImage(bm))
            {
                Spule.CDrawPlus.fillRec(0, 0, 200, 100, Color.White);
                // The far corner is (180, 80), so the bar is 160 × 20 pixels.
                Spule.CDrawPlus.fillRec(20, 60, 180, 80, Color.Orange);
                Spule.CDrawPlus.drawLine(20, 50, 180, 50, 2, Color.Black);
                // Nine points, from x = 20 to 180 in steps of 20, sit on the line.
                for (int x = 20; x <= 180; x += 20) Spule.CDrawPlus.drawPoint(x, 50, 3, Color.Red);
                Spule.CDrawPlus.drawText("Spule", 20, 10, 12, Color.Black);
                bm.Save(png("spule.png"));
            }
            Console.WriteLine("006 Punkte, Linien, Text, Rechteck: spule.png");
        }

        // 007: 50 + j50 Ω parallel to 100 Ω, and a CConfig saved and loaded.
        static void example007()
        {
            // Each impedance is passed as {re, im}; (50 + j50)·100 / (150 + j50) = 40 + j20 Ω.
            double[] z = Verlängerungsspule.CK.parN(new double[] { 50, 50 }, new double[] { 100, 0 });
            Console.WriteLine("007 (50 + j50) || 100 = " + z[0].ToString("0.0") + " + j" + z[1].ToString("0.0") + " Ω");
            var cfg = new Verlängerungsspule.CConfig { F = "3,6", L = "40", QL1 = "200" };
            // The file in the temp folder is overwritten on every run, because saveObject opens it
            // with FileMode.Create.
            string path = Path.Combine(Path.GetTempPath(), "config.dat");
            Verlängerungsspule.CPersistenz.saveObject(cfg, path);
            var back = (Verlängerungsspule.CConfig)Verlängerungsspule.CPersistenz.loadObject(path);
            Console.WriteLine("007 CConfig geladen: F = " + back.F + " MHz, L = " + back.L + ", QL1 = " + back.QL1);
        }
    }
}
