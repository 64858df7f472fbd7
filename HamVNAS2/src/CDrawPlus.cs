/*
 * Draws schematic symbols, wires, a dot grid, separator lines, filled columns and level bars onto
 * a Graphics supplied by the caller. drawDevice is the entry point for symbols: it copies its
 * arguments into static fields (origin, direction, mirror factor, colour mode, values, label mode)
 * and then dispatches on the type string to one private draw method. Each draw method works in a
 * local frame of about ±60 units around the origin and calls transLine, transRec or transPoint.
 * These map local offsets to screen pixels and leave the result in the shared static x1, y1, x2,
 * y2, so every Graphics call must read them before the next transform overwrites them. Labels come
 * from getBs, which reads the same static values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace HamVNAS2
{
    /// <summary>
    /// Every member is static and per-call state lives in static fields, so one drawDevice call
    /// must finish before the next starts. Nothing is reset between calls: a field that a call does
    /// not assign keeps its earlier value.
    /// </summary>
    public class CDrawPlus
    {
        /// <summary>
        /// Outline colour, set by drawDevice from the mode and by drawWire from _mod, so the two
        /// share it. The RG, ZA, VNA, DIP, GP and VM symbols ignore it and draw with fixed red or
        /// blue pens.
        /// </summary>
        private static Color clr = Color.Black;
        /// <summary>
        /// Font size in points for every label and bar caption drawn here.
        /// </summary>
        public static float fs = 10;
        /// <summary>
        /// Fill colour of the 3×3 marker that each symbol draws at its local origin, which is the
        /// _x0, _y0 passed to drawDevice.
        /// </summary>
        public static Color clrClick = System.Drawing.Color.LightBlue;
        /// <summary>
        /// When true, getBs appends val3 in degrees to the VM label in every label mode, including
        /// modes where the rest of the label is empty.
        /// </summary>
        public static bool ph = false;
        /// <summary>
        /// X of the first of four vertical separator lines; the others follow at 200-pixel steps,
        /// so the default gives lines at 200, 400, 600 and 800.
        /// </summary>
        public static int xx1 = 200;
        /// <summary>
        /// Centre Y for the two horizontal separator lines, which sit 40 pixels above and below it
        /// (80 and 160 with the default).
        /// </summary>
        public static int ym0 = 120;

        /// <summary>
        /// Screen position of the local origin for the current symbol; every transform adds its
        /// rotated offsets to it.
        /// </summary>
        private static int x0, y0;
        /// <summary>
        /// x1, y1, x2, y2 are the outputs of the transforms. si and co are the sine and cosine of
        /// the current direction, each only -1, 0 or 1, so the mapping stays in whole pixels.
        /// </summary>
        private static int x1, y1, x2, y2, si, co;
        /// <summary>
        /// Direction letter. drawDevice uses it to choose si and co, and the arc helpers use it to
        /// pick arc angles and corner shifts.
        /// </summary>
        private static string dir;
        /// <summary>
        /// Multiplies every local dy, so 1 keeps the shape and -1 mirrors it across the local x
        /// axis.
        /// </summary>
        private static int sf; // Y-Spiegelung
        /// <summary>
        /// Read only inside drawDevice, where it selects clr.
        /// </summary>
        private static int mode; // Farbe
        /// <summary>
        /// Index suffix for bm 1 labels: the decimal _ix when it is positive, otherwise empty. For
        /// example, R with _ix 3 gives R3, and with _ix 0 gives R.
        /// </summary>
        private static string ixs;
        /// <summary>
        /// Numbers printed by getBs, with meaning per type. For ZA, val1 is printed in Ω, val2 as a
        /// signed j term in Ω, and val3 in brackets.
        /// </summary>
        private static double val1, val2, val3;
        /// <summary>
        /// Free text. Some labels print it directly (T, L, U3, BK, RG, VNA); elsewhere it acts as a
        /// switch: red text in drawC, and a 2-pixel pen in drawZA when it is A.
        /// </summary>
        private static string val4;
        /// <summary>
        /// Label mode. 1 gives the type name (with index for some types) and 2 the formatted value;
        /// any other value yields an empty label, apart from the VM phase suffix.
        /// </summary>
        private static int bm;

        /// <summary>
        /// Builds the label text for one type from bm and the static values. Multi-line labels
        /// embed newline characters, which DrawString renders as separate lines. A type not listed
        /// returns an empty string.
        /// </summary>
        private static string getBs(string tp)
        {
            string bs = "";
            switch (tp)
            {
                case "R":
                    if (bm == 1) bs = "R" + ixs;
                    // Values get up to two decimals with the unit appended literally, e.g. val1
                    // 47.5 gives 47.5Ohm and 100 gives 100Ohm.
                    if (bm == 2) bs = (val1).ToString("0.##Ohm");
                    break;
                case "C":
                    if (bm == 1) bs = "C" + ixs;
                    if (bm == 2) bs = (val1).ToString("0.##pF");
                    break;
                case "L":
                    if (bm == 1) bs = tp + ixs;
                    // Inductance keeps up to three decimals, e.g. 2.5 gives 2.5µH and 0.01234
                    // gives 0.012µH.
                    if (bm == 2) bs = (val1).ToString("0.###µH");
                    break;
                // U symbols use the same label rules as L.
                case "U":
                    if (bm == 1) bs = tp + ixs;
                    if (bm == 2) bs = (val1).ToString("0.###µH");
                    break;
                case "K":
                    if (bm == 1) bs = "K" + ixs;
                    if (bm == 2) bs = (val1).ToString("0.##m");
                    break;
                case "RG":
                    if (bm == 1) bs = "RG";
                    if (bm == 2)
                    {
                        // The first line is the value and the second is val4 followed by Mc. A
                        // third line in watts appears only for positive val2: val1 50, val4 14.2
                        // and val2 100 give 50Ω, 14.2Mc and 100W on three lines.
                        bs = (val1).ToString("0.##Ω") + " \n" + val4 + "Mc";
                        if (val2 > 0) bs = bs + "\n" + val2.ToString("0.##W");
                    }
                    break;
                case "ZA":
                    // bm 1 shows just the type name; the val2 test assigns the same text, so the
                    // result does not depend on val2.
                    if (bm == 1)
                    {
                        bs = tp;
                        if (val2 != 0) bs = tp;
                    }
                    if (bm == 2)
                    {
                        bs = (val1).ToString("0.##Ω");
                        // The j term appears only when |val2| is at least 1% of val1. With val1
                        // 50, val2 -0.3 is below 0.5, so the label is just 50Ω. With val2 -25 and
                        // val3 12.7, the label is 50Ω, -j25Ω and (12.70pF). For val1 at or below
                        // zero the threshold is not positive, so the extra lines always appear.
                        if (Math.Abs(val2) >= 0.01 * val1)
                        {
                            string pm = "+j";
                            if (val2 < 0) pm = "-j";
                            bs = bs + "\n" + pm + Math.Abs(val2).ToString("0.##Ω");
                            string vs = val3.ToString("#0.00#");
                            // The bracketed unit follows the sign of val2: pF when negative and µH
                            // when positive. val3 is printed with two or three decimals.
                            if (val2 < 0) bs = bs + "\n(" + vs + "pF)";
                            if (val2 > 0) bs = bs + "\n(" + vs + "µH)";
                        }
                    }
                    break;
                case "VNA":
                    if (bm == 1)
                    {
                        bs = tp;
                        if (val2 != 0) bs = tp;
                    }
                    if (bm == 2)
                    {
                        // Same layout as the first two RG lines, without the power line.
                        bs = (val1).ToString("0.##Ohm") + " \n" + val4 + "Mc";
                    }
                    break;
                case "DIP":
                    if (bm == 1)
                    {
                        bs = tp;
                        if (val2 != 0) bs = tp;
                    }
                    if (bm == 2)
                    {
                        // A val2 of exactly 50 prints two halves with default formatting: val1 20
                        // gives 2x10m and 21.5 gives 2x10.75m. Otherwise the length is printed,
                        // and a non-zero val2 adds a percentage line: 41.5 and 33 give 41.5m and
                        // OCF=33%.
                        if (val2 == 50)
                        {
                            bs = "2x" + (val1 / 2).ToString() + "m";
                        }
                        else
                        {
                            bs = (val1).ToString("0.##m");
                            if (val2 != 0)
                            {
                                bs = bs + "\nOCF=" + val2.ToString() + "%";
                            }
                        }
                    }
                    break;
                case "GP":
                    if (bm == 1)
                    {
                        bs = tp;
                        if (val2 != 0) bs = tp;
                    }
                    if (bm == 2)
                    {
                        // Length line, plus a second line with val2 in mm when val2 is non-zero,
                        // using default number formatting.
                        bs = (val1).ToString("0.##m");
                        if (val2 != 0)
                        {
                            bs = bs + "\nd=" + val2.ToString() + "mm";
                        }
                    }
                    break;
                case "VM":
                    if (bm == 1) bs = tp + ixs;
                    if (bm == 2)
                    {
                        // val2 is printed in volts. A val2 of exactly 1E+10 blanks the value,
                        // while the phase suffix below can still be added.
                        bs = (val2).ToString("0.##V");
                        if (val2 == 1E+10) bs = "";
                    }
                    // Runs for every bm, so with ph set and bm 0 the label is a newline followed
                    // by the phase, e.g. val3 -12.3 gives -12.3°.
                    if (ph) bs = bs + "\n" + val3.ToString("0.##°");
                    break;
                case "T":
                    if (bm == 1) bs = tp + ixs;
                    // bm 1 shows T plus index even when drawDevice was called with type B; bm 2
                    // shows val4 unchanged.
                    if (bm == 2) bs = val4;
                    break;
            }
            return bs;
        }

        /// <summary>
        /// Maps two local points with x = x0 + dx·co − sf·dy·si and y = y0 − sf·dy·co − dx·si.
        /// Local +x points toward dir, and local +y points to its left for sf 1 and to its right
        /// for sf -1. For dir E, sf 1, x0 100 and y0 100, the point (-40, 0) maps to (60, 100) and
        /// (0, 20) maps to (100, 80).
        /// </summary>
        private static void transLine(int dx1, int dy1, int dx2, int dy2)
        {
            x1 = x0 + dx1 * co - sf * dy1 * si;
            y1 = y0 - sf * dy1 * co - dx1 * si;
            x2 = x0 + dx2 * co - sf * dy2 * si;
            y2 = y0 - sf * dy2 * co - dx2 * si;
        }

        /// <summary>
        /// Same mapping, then orders the corners so that x1 ≤ x2 and y1 ≤ y2, because the rectangle
        /// calls take x2 − x1 and y2 − y1 as size. For dir W, the corners (-23, 8) and (23, -8)
        /// land at x0 + 23 and x0 − 23; without the swap the width would be -46.
        /// </summary>
        private static void transRec(int dx1, int dy1, int dx2, int dy2)
        {
            x1 = x0 + dx1 * co - sf * dy1 * si;
            y1 = y0 - sf * dy1 * co - dx1 * si;
            x2 = x0 + dx2 * co - sf * dy2 * si;
            y2 = y0 - sf * dy2 * co - dx2 * si;
            // Each axis is swapped on its own; depending on dir and sf, either, both or neither
            // swap applies.
            if (x1 > x2) swapX();
            if (y1 > y2) swapY();
        }

        /// <summary>
        /// Writes only x1 and y1; x2 and y2 keep the values of the previous transform.
        /// </summary>
        private static void transPoint(int dx1, int dy1)
        {
            x1 = x0 + dx1 * co - sf * dy1 * si;
            y1 = y0 - sf * dy1 * co - dx1 * si;
        }

        private static void swapX()
        {
            int xt = x1;
            x1 = x2;
            x2 = xt;
        }

        private static void swapY()
        {
            int yt = y1;
            y1 = y2;
            y2 = yt;
        }

        /// <summary>
        /// Draws one 180° arc of diameter d as a coil half-turn. The mapped point is shifted to the
        /// top-left of the arc's bounding square, and dir picks the start angle; GDI+ angles run
        /// clockwise from +x. For dir E, sf 1, point (-30, 10) and d 20, the corner is (x0 − 30, y0
        /// − 10). The arc runs from (x0 − 30, y0) over the top to (x0 − 10, y0), bulging toward
        /// local +y.
        /// </summary>
        private static void drawHKo(Graphics g, System.Drawing.Pen p, int x, int y, int d)
        {
            int aw = 0, ae = 0;

            transPoint(x, y);

            switch (dir)
            {
                case "W":
                    aw = 0;
                    ae = 180;
                    x1 -= d;
                    y1 -= d;
                    break;

                case "S":
                    aw = -90;
                    ae = 180;
                    x1 -= d;
                    break;

                case "E":
                    aw = 180;
                    ae = 180;
                    break;

                case "N":
                    aw = 90;
                    ae = 180;
                    y1 -= d;
                    break;
            }
            // Mirroring moves the mapped point to the opposite corner of the square along local y,
            // so a second shift by d restores the top-left corner. For dir E and sf -1, (-30, 10)
            // maps to y0 + 10, and y1 −= d brings it back to y0 − 10. Start angles are not
            // changed, so the arc keeps its screen bulge when mirrored.
            if (sf == -1)
            {
                switch (dir)
                {
                    case "W":
                        y1 += d;
                        break;

                    case "S":
                        x1 += d;
                        break;

                    case "E":
                        y1 -= d;
                        break;

                    case "N":
                        x1 -= d;
                        break;
                }
            }
            Rectangle r = new Rectangle(x1, y1, d, d);
            g.DrawArc(p, r, aw, ae);
        }

        /// <summary>
        /// Same corner shifts as drawHKo, including the mirror correction, but every start angle is
        /// turned 180°, so the other half of the circle is drawn. For dir E the arc starts at 0°
        /// and runs through the bottom, bulging toward local −y when sf is 1.
        /// </summary>
        private static void drawHKu(Graphics g, System.Drawing.Pen p, int x, int y, int d)
        {
            int aw = 0, ae = 0;

            transPoint(x, y);

            switch (dir)
            {
                case "W":
                    aw = 180;
                    ae = 180;
                    x1 -= d;
                    y1 -= d;
                    break;

                case "S":
                    aw = 90;
                    ae = 180;
                    x1 -= d;
                    break;

                case "E":
                    aw = 0;
                    ae = 180;
                    break;

                case "N":
                    aw = -90;
                    ae = 180;
                    y1 -= d;
                    break;
            }
            if (sf == -1)
            {
                switch (dir)
                {
                    case "W":
                        y1 += d;
                        break;

                    case "S":
                        x1 += d;
                        break;

                    case "E":
                        y1 -= d;
                        break;

                    case "N":
                        x1 -= d;
                        break;
                }
            }
            g.DrawArc(p, x1, y1, d, d, aw, ae);
        }

        /// <summary>
        /// Type R: leads from local x ±40 to ±23 around a 46 × 16 box, with black dots at both lead
        /// ends, the clrClick marker at the origin and the label 20 units toward local +y.
        /// </summary>
        private static void drawR(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(Color.Black);

            transLine(-40, 0, -23, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 0);
            // Dots are 3×3 squares starting one pixel up and left of the mapped point, so they
            // centre on it; every terminal in this class uses this.
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transRec(-23, 8, 23, -8);


            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(23, 0, 40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            // The label offsets (-10, -7) are screen pixels and do not rotate, so the text stays
            // horizontal for every direction.
            g.DrawString(getBs("R"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 10, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Two filled grey plates at local x ±3 to ±7, each 32 units tall, with leads out to ±20.
        /// dx shifts everything except the origin marker along local x; drawDevice always passes 0.
        /// </summary>
        private static void drawC(Graphics g, int dx)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Gray);

            transLine(-20 + dx, 0, -8 + dx, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-20 + dx, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transRec(-7 + dx, 16, -3 + dx, -16);
            g.FillRectangle(w, x1, y1, x2 - x1, y2 - y1);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transRec(3 + dx, 16, 7 + dx, -16);
            g.FillRectangle(w, x1, y1, x2 - x1, y2 - y1);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(8 + dx, 0, 20 + dx, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(20 + dx, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(20 + dx, 20);
            // A val4 of exactly red draws the label in red; any other text, including the empty
            // default, draws it in black.
            if (val4 == "red")
                g.DrawString(getBs("C"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Red), x1 - 10, y1 - 7);
            else
                g.DrawString(getBs("C"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 10, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Three half-turns span local x -30 to 30 between leads to ±40, and the lead dots use clr.
        /// dy moves the coil and the label along local y but not the origin marker; drawDevice
        /// passes 0.
        /// </summary>
        private static void drawL(Graphics g, int dy)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(clr);

            transLine(-40, dy, -30, dy);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, dy);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            // d matches the 20-unit step between turn positions -30, -10 and 10, so adjacent arcs
            // meet at local y = dy and join the leads end to end.
            int d = 20;

            drawHKo(g, p, -30, 10 + dy, d);
            drawHKo(g, p, -10, 10 + dy, d);
            drawHKo(g, p, 10, 10 + dy, d);

            transLine(30, dy, 40, dy);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, dy);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20 + dy);
            g.DrawString(getBs("L"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 10, y1 - 7);
            // val4 is printed 30 pixels left of the bm label at the same height, so both can show
            // at once.
            g.DrawString(val4, new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 40, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Four half-turns from local x -40 to 40 with leads to ±60. A line runs from the origin to
        /// a dot at (0, -20), and an extra dot sits at (-50, -12) beside the left lead.
        /// </summary>
        private static void drawLa(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            transLine(-60, 0, -40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-60, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            int d = 20;

            drawHKo(g, p, -40, 10, d);
            drawHKo(g, p, -20, 10, d);
            drawHKo(g, p, 0, 10, d);
            drawHKo(g, p, 20, 10, d);

            transLine(40, 0, 60, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(60, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(0, 0, 0, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(0, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(-50, -12);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            g.DrawString(getBs("L"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Same coil as drawLa, but with two lines to local y -20 at x -20 and 20, each starting
        /// where two half-turns meet; the dot at (-50, -12) stays.
        /// </summary>
        private static void drawLaa(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            transLine(-60, 0, -40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-60, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            int d = 20;

            drawHKo(g, p, -40, 10, d);
            drawHKo(g, p, -20, 10, d);
            drawHKo(g, p, 0, 10, d);
            drawHKo(g, p, 20, 10, d);

            transLine(40, 0, 60, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(60, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(-20, 0, -20, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-20, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(20, 0, 20, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(20, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(-50, -12);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            g.DrawString(getBs("L"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);

            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Two windings of three half-turns, at local y 20 and -20, with leads out to x ±40. Also
        /// drawn: a dot at (-30, -30), the label at (-15, -40) and a dashed line along local y 0
        /// between the windings.
        /// </summary>
        private static void drawU2(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(clr);

            transLine(-40, 20, -30, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(-40, -20, -30, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(30, 20, 40, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(30, -20, 40, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            int d = 20;
            // Arcs are chosen so both windings bulge toward the dashed centre line. With sf 1 and
            // dir E, the winding at screen y0 − 30 to y0 − 10 uses drawHKu and bends down, while
            // the other uses drawHKo and bends up. Mirroring swaps their screen positions but not
            // the arc angles, so the helpers swap when sf is not 1.
            if (sf == 1)
            {
                drawHKu(g, p, -30, 30, d);
                drawHKu(g, p, -10, 30, d);
                drawHKu(g, p, 10, 30, d);

                drawHKo(g, p, -30, -10, d);
                drawHKo(g, p, -10, -10, d);
                drawHKo(g, p, 10, -10, d);
             }
            else
            {
                drawHKo(g, p, -30, 30, d);
                drawHKo(g, p, -10, 30, d);
                drawHKo(g, p, 10, 30, d);

                drawHKu(g, p, -30, -10, d);
                drawHKu(g, p, -10, -10, d);
                drawHKu(g, p, 10, -10, d);
            }
            transPoint(-30, -30);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(-15, -40);
            g.DrawString(getBs("U"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);

            transLine(-30, 0, 30, 0);
            // The pen is shared, so dashing is switched on only after the solid parts; everything
            // drawn with p afterwards is dashed.
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawLine(p, x1, y1, x2, y2);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Three windings at local y -40, 0 and 40, each made of three drawHKo half-turns with
        /// leads to x ±40, separated by dashed lines at y -15 and 25. Unlike drawU2, there is no
        /// helper swap when mirrored.
        /// </summary>
        private static void drawU3(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(clr);

            transLine(-40, -40, -30, -40);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(30, -40, 40, -40);

            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(-40, 0, -30, 0);

            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(30, 0, 40, 0);

            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(-40, 40, -30, 40);

            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(30, 40, 40, 40);

            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            int d = 20;

            drawHKo(g, p, -30, -30, d);
            drawHKo(g, p, -10, -30, d);
            drawHKo(g, p, 10, -30, d);

            drawHKo(g, p, -30, 10, d);
            drawHKo(g, p, -10, 10, d);
            drawHKo(g, p, 10, 10, d);

            drawHKo(g, p, -30, 50, d);
            drawHKo(g, p, -10, 50, d);
            drawHKo(g, p, 10, 50, d);

            transPoint(-30, -50);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(-15, -60);
            // An empty val4 falls back to the bm label; any other val4 replaces it.
            if (val4 == "")
                g.DrawString(getBs("U"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);
            else
                g.DrawString(val4, new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);


            // Dashing starts after all solid arcs and leads are drawn, in the same order as
            // drawU2.
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            transLine(-30, -15, 30, -15);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(-30, 25, 30, 25);
            g.DrawLine(p, x1, y1, x2, y2);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// A 70 × 10 box on the origin with dots at local x ±40 but no lead lines to them, and a
        /// stub from the box edge to a dot at (0, -20). A dashed line from -40 to 40 is drawn last,
        /// so the solid parts stay solid.
        /// </summary>
        private static void drawKK(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(Color.Black);
            transRec(-35, 5, 35, -5);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);
            transPoint(-40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(0, -5, 0, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(0, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transLine(-40, 0, 40, 0);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawLine(p, x1, y1, x2, y2);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            g.DrawString(getBs("K"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Four solid stubs from local y ±5 to ±20 at x ±40, joined in pairs by dashed lines at y 5
        /// and -5, with dots at the four stub ends. The label uses getBs for K only when val4 is
        /// empty.
        /// </summary>
        private static void drawBK(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(Color.Black);

            transLine(-40, 5, -40, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(-40, -5, -40, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(40, 5, 40, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(40, -5, 40, -20);
            g.DrawLine(p, x1, y1, x2, y2);

            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            transLine(-40, 5, 40, 5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(-40, -5, 40, -5);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(-40, 20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(-40, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(40, 20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(40, -20);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);

            if (val4 == "")
                g.DrawString(getBs("K"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);
            else
                g.DrawString(val4, new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 7, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Three-terminal symbol: a lead from local x -40 to a grey bar at x -13 to -10, with
        /// diagonal lines from the bar to dots at (20, -40) and (20, 40). drawDevice passes true
        /// for type T and false for type B.
        /// </summary>
        private static void drawBipo(Graphics g, bool npn)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(clr, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(Color.Gray);

            transLine(-40, 0, -13, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transRec(-13, 20, -10, -20);
            g.FillRectangle(w, x1, y1, x2 - x1, y2 - y1);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(-10, -10, 20, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            // Two short lines converge at (15, -35) on the upper diagonal, forming an arrowhead.
            if (npn)
            {
                transLine(10, -25, 15, -35);
                g.DrawLine(p, x1, y1, x2, y2);
                transLine(5, -30, 15, -35);
                g.DrawLine(p, x1, y1, x2, y2);
            }
            transPoint(20, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transLine(20, 40, -10, 10);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(20, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(20, 20);
            g.DrawString(getBs("T"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 10, y1 - 7);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Fixed red pen and blue dots whatever the mode. It draws a lead from local y 40 to a 16 ×
        /// 30 box, a line from the origin to y -40, and an ellipse with corners (-12, -6) and (12,
        /// -30) over that line. The terminals at (0, ±40) lie along local y.
        /// </summary>
        private static void drawRG(Graphics g) // Radialer Stub
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Red, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(0, 40, 0, 30);
            g.DrawLine(p, x1, y1, x2, y2);
            transRec(-8, 30, 8, 0);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(0, 0, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-12, -6, 12, -30);
            g.DrawEllipse(p, x1, y1, x2 - x1, y2 - y1);

            transPoint(0, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(17, 12);
            g.DrawString(getBs("RG"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 5, y1 - 10);
            w.Dispose();
            p.Dispose();

        }

        /// <summary>
        /// Red 16 × 40 box between leads to terminals at local (0, ±40). The label sits beside it
        /// at (17, 12) with a small screen offset.
        /// </summary>
        private static void drawZA(Graphics g)
        {
            System.Drawing.Pen p;
            // A val4 of exactly A doubles the pen width for the whole symbol.
            if( val4 == "A") p =  new System.Drawing.Pen(System.Drawing.Color.Red, 2);
            else p =  new System.Drawing.Pen(System.Drawing.Color.Red, 1);

            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(0, 40, 0, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transRec(-8, 20, 8, -20);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(0, -20, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(0, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            g.DrawString(getBs("ZA"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 5, y1 - 5);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Same geometry as drawZA, but with a 2-pixel blue pen and the VNA label; drawDevice calls
        /// it for type VNA.
        /// </summary>
        private static void drawS11(Graphics g)// Opt.-Last.
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Blue, 2);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(0, 40, 0, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transRec(-8, 20, 8, -20);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(0, -20, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(0, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            g.DrawString(getBs("VNA"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 5, y1 - 5);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Leads from the terminals at local y ±40 run in to y ±5, turn to x 20 and continue as
        /// 2-pixel lines out to y ±60, giving two opposite arms. The label sits 15 pixels further
        /// right than in drawZA.
        /// </summary>
        private static void drawDip(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Red, 1);
            System.Drawing.Pen q = new System.Drawing.Pen(System.Drawing.Color.Red, 2);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(0, 40, 0, 5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(0, 5, 20, 5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(20, 5, 20, 60);
            g.DrawLine(q, x1, y1, x2, y2);

            transLine(0, -5, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(0, -5, 20, -5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(20, -5, 20, -60);
            g.DrawLine(q, x1, y1, x2, y2);

            transPoint(0, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            g.DrawString(getBs("DIP"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 + 10, y1 - 10);
            w.Dispose();
            p.Dispose();
            q.Dispose();

        }

        /// <summary>
        /// The +y half matches drawDip. On the −y side, the lead turns at y -5 into two horizontal
        /// lines out to local x 40: a 1-pixel line at y -5 and a 2-pixel line at y -6.
        /// </summary>
        private static void drawGp(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Red, 1);
            System.Drawing.Pen q = new System.Drawing.Pen(System.Drawing.Color.Red, 2);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(0, 40, 0, 5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(0, 5, 20, 5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(20, 5, 20, 60);
            g.DrawLine(q, x1, y1, x2, y2);

            transLine(0, -5, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(0, -5, 40, -5);
            g.DrawLine(p, x1, y1, x2, y2);
            transLine(0, -6, 40, -6);
            g.DrawLine(q, x1, y1, x2, y2);

            transPoint(0, 40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, -40);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            g.DrawString(getBs("GP"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 + 10, y1 - 10);
            w.Dispose();
            p.Dispose();
            q.Dispose();
        }

        /// <summary>
        /// Blue 20 × 20 box on the origin with leads to terminals at local x ±40, drawn in fixed
        /// blue whatever the mode.
        /// </summary>
        private static void drawVM(Graphics g)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Blue, 1);
            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

            transLine(-40, 0, -10, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transRec(-10, 10, 10, -10);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);
            transLine(10, 0, 40, 0);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(-40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            transPoint(40, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);
            w = new System.Drawing.SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(w, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            g.DrawString(getBs("VM"), new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x1 - 5, y1 - 5);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Stores the arguments in the static fields used by the transforms and getBs, picks clr
        /// from _mod, then dispatches on _tp. _sf multiplies local dy, so 1 and -1 give the plain
        /// and mirrored shapes. A _tp that no case matches draws nothing, but the static fields are
        /// still overwritten.
        /// </summary>
        public static void drawDevice(string _tp, int _x0, int _y0, string _dir, int _sf, int _mod, Graphics g, int _ix = 0, double _val1 = 0, double _val2 = 0, double _val3 = 0, string _val4 = "", int _bm = 0)
        {

            dir = _dir;
            if (_ix > 0) ixs = _ix.ToString(); else ixs = "";

            // E leaves the frame unrotated and N turns local +x toward screen up. Any other string
            // keeps si and co from the previous call, and the arc helpers then use no corner shift
            // and a start angle of 0°.
            switch (dir)
            {
                case "N":
                    si = 1;
                    co = 0;
                    break;

                case "E":
                    si = 0;
                    co = 1;
                    break;

                case "S":
                    si = -1;
                    co = 0;
                    break;

                case "W":
                    si = 0;
                    co = -1;
                    break;

            }
            mode = _mod;
            x0 = _x0;
            y0 = _y0;
            sf = _sf;
            val1 = _val1;
            val2 = _val2;
            val3 = _val3;
            val4 = _val4;
            bm = _bm;

            // Mode 0 gives light yellow, 1 to 4 black and 6 red. Mode 5 and any other value keep
            // clr from the previous drawDevice or drawWire call.
            if (mode == 0) clr = System.Drawing.Color.LightYellow;
            if (mode > 0 & mode < 5) clr = System.Drawing.Color.Black;
            if (mode == 6)
            {
                clr = System.Drawing.Color.Red;
            }

            // Type strings are case-sensitive. T and B share drawBipo with and without the
            // arrowhead, and VNA maps to drawS11.
            switch (_tp)
            {
                case "R":
                    drawR(g);
                    break;
                case "C":
                    drawC(g, 0);
                    break;
                case "L":
                    drawL(g,0);
                    break;
                case "La":
                    drawLa(g);
                    break;
                case "Laa":
                    drawLaa(g);
                    break;
                case "U2":
                    drawU2(g);
                    break;
                case "U3":
                    drawU3(g);
                    break;
                case "KK":
                    drawKK(g);
                    break;
                case "BK":
                    drawBK(g);
                    break;
                case "RG":
                    drawRG(g);
                    break;
                case "ZA":
                    drawZA(g);
                    break;
                case "VNA":
                    drawS11(g);
                    break;
                case "DIP":
                    drawDip(g);
                    break;
                case "GP":
                    drawGp(g);
                    break;
                case "VM":
                    drawVM(g);
                    break;
                case "T":
                    drawBipo(g, true);
                    break;
                case "B":
                    drawBipo(g, false);
                    break;

            }
        }

        /// <summary>
        /// Draws a straight line of pen width _d between two screen points with black dots at both
        /// ends; no transform is used. _mod 0 gives light yellow and any positive value black. A
        /// negative _mod keeps the previous clr, and the colour chosen here stays in clr for later
        /// drawDevice calls.
        /// </summary>
        public static void drawWire(int _x1, int _y1, int _x2, int _y2, int _d, int _mod, Graphics g)
        {
            if (_mod == 0) clr = System.Drawing.Color.LightYellow;
            if (_mod > 0) clr = System.Drawing.Color.Black;
            System.Drawing.Pen p = new System.Drawing.Pen(clr, _d);
            g.DrawLine(p, _x1, _y1, _x2, _y2);

            System.Drawing.SolidBrush w = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            g.FillRectangle(w, _x1 - 1, _y1 - 1, 3, 3);
            g.FillRectangle(w, _x2 - 1, _y2 - 1, 3, 3);
            w.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Marks the node grid with one-pixel dots at a 20-pixel pitch for indices 1 to CNodes.nX
        /// and 1 to CNodes.nY. The -1 offset puts the first dot at (19, 19). Nothing is drawn when
        /// either count is below 1.
        /// </summary>
        public static void drawRaster(Graphics g)
        {
            System.Drawing.Brush w = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            for (int nX = 1; nX <= CNodes.nX; nX++)
            {
                for (int nY = 1; nY <= CNodes.nY; nY++)
                {
                    g.FillRectangle(w, nX * 20 - 1, nY * 20 - 1, 1, 1);
                }
            }
            w.Dispose();
        }

        /// <summary>
        /// Draws four vertical lines from y 20 to 240 at xx1 plus 0, 200, 400 and 600, and two
        /// horizontal lines from x 20 to 980 at ym0 ± 40, in colour c. A pen built from a brush is
        /// one pixel wide.
        /// </summary>
        public static void drawSepLines(System.Drawing.Graphics g, System.Drawing.Color c)
        {
            System.Drawing.Brush w = new System.Drawing.SolidBrush(c);
            System.Drawing.Pen p = new Pen(w);

            g.DrawLine(p, xx1, 20, xx1, 240);
            g.DrawLine(p, xx1 + 200, 20, xx1 + 200, 240);
            g.DrawLine(p, xx1 + 400, 20, xx1 + 400, 240);
            g.DrawLine(p, xx1 + 600, 20, xx1 + 600, 240);
            g.DrawLine(p, 20, ym0 - 40, 980, ym0 - 40);
            g.DrawLine(p, 20, ym0 + 40, 980, ym0 + 40);
            p.Dispose();
            w.Dispose();
        }

        /// <summary>
        /// Fills column nr (0 to 4) with c, 198 pixels wide from x 1 + 200·nr and from y 20 to 240.
        /// This leaves a gap around each multiple of 200, so separator lines there stay visible; nr
        /// 2 covers x 401 to 598. Any other nr draws nothing.
        /// </summary>
        public static void fillSegment(System.Drawing.Graphics g, System.Drawing.Color c, int nr)
        {
            System.Drawing.Brush w = new System.Drawing.SolidBrush(c);
            if (nr >= 0 & nr <= 4)
            {
                // The brush is disposed and recreated with the same colour, so the fill uses c
                // either way.
                w.Dispose();
                w = new System.Drawing.SolidBrush(c);
                g.FillRectangle(w, 1 + nr * 200, 20, 198, 220);
            }
            w.Dispose();
        }

        /// <summary>
        /// Draws a level bar above column nr: a 120 × 10 black outline at x 200·nr + 39, y 3,
        /// filled from x 200·nr + 40 with width round(1.19·vp·100), and a caption at y 15. vp is a
        /// fraction, and 1 gives 119 pixels, filling the inside of the outline. vp 0.5 gives
        /// Convert.ToInt32(59.5) = 60, since rounding goes half to even, and the caption 50.0%
        /// followed by the dB value, e.g. -3.01dB.
        /// </summary>
        public static void createBar(System.Drawing.Graphics g, int nr, System.Drawing.Color c, double vp, double dB)
        {
            // Any exception, such as the OverflowException that Convert.ToInt32 throws for NaN or
            // a very large vp, is caught and ignored. The rest of that call's drawing is skipped
            // without reaching the caller.
            try
            {
                System.Drawing.Brush w = new System.Drawing.SolidBrush(Color.Black);
                System.Drawing.Pen p = new Pen(w);
                g.DrawRectangle(p, nr * 200 + 39, 3, 120, 10);
                w.Dispose();
                w = new System.Drawing.SolidBrush(c);
                int l = Convert.ToInt32(1.19 * vp * 100);
                g.FillRectangle(w, new Rectangle(nr * 200 + 40, 4, l, 9));
                string ss = (vp * 100).ToString("#0.0#") + "%    " + (dB).ToString("#0.0#") + "dB";
                g.DrawString(ss, new Font("Arial", fs), new System.Drawing.SolidBrush(System.Drawing.Color.Black), nr * 200 + 38, 15);
                p.Dispose();
                w.Dispose();
            }
            catch { }
        }
    }
}
