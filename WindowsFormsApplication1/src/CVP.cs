/*
 * Draws a frequency-response chart into a Graphics: a 20 by 20 grid with frequency across and dB
 * downward, optional shaded bands, and single points for computed values. drawGrid, reached
 * through drawVpRaster (0 to -40 dB) or drawVpRasterLupe (0 to -4 dB), stores the scale in static
 * fields and shifts the origin by the margin. It therefore has to run on the same Graphics before
 * drawVp or drawVpLupe place points, whose heights come from CBP.getVp at the time of the call.
 */
using System;
using System.Drawing;

namespace WindowsFormsApplication1
{
    public static class CVP
    {
        private static float xm=0;//maximale x-Ausdehung
        private static float ym=0;//maximale y-Ausdehung

        /// <summary>
        /// Margin in pixels on each side; drawGrid moves the origin by it.
        /// </summary>
        private static float a=0;

        /// <summary>
        /// Size of one grid cell: a twentieth of the plot area inside the margins.
        /// </summary>
        private static float dx = 0;
        private static float dy = 0;

        /// <summary>
        /// Plot height, equal to 20 cells.
        /// </summary>
        private static float yu = 0;
        /// <summary>
        /// Frequency span, and pixels per frequency unit that drawVp uses for x positions.
        /// </summary>
        private static double bf = 0;
        private static double pmc = 0;

        //Amateurfunkbänder von-bis in MHz
        static private double[,] BG = new double[,] {{1.81,2},{3.5,3.8},{7,7.2},{10.1,10.150},{14,14.35},{18.068,18.168},{21,21.45},{24.89,24.99},{28,29.7},{50.08,51},{144,146},{430,440},{1240,1300}
        
        };
        /// <summary>
        /// When true, drawGrid shades each band in BG before drawing the grid lines.
        /// </summary>
        public static bool afu = true;

        public static void drawGrid(Graphics g, int _xm, int _ym, int _a, double _fmin, double _fmax)
        {
            xm = _xm;
            ym = _ym;
            a = _a;
            // Example: _xm=600, _ym=440, _a=20 gives dx=28, dy=20 and yu=400. For 7 to 17 MHz, pmc
            // is 560/10 = 56 pixels per MHz.
            dx = (xm - 2 * a) / 20;
            dy = (ym - 2 * a) / 20;
            yu = 20 * dy;

            bf = _fmax - _fmin;
            pmc = (xm - 2 * a) / bf;

            Brush b = new SolidBrush(Color.Black);

            // Errors while drawing end drawGrid silently. Nothing is drawn, and the origin is not
            // moved, unless both frequencies are positive.
            try
            {
                if (_fmin > 0 & _fmax > 0)
                {

                    Pen p = new Pen(Color.Black);
                    // The translation stays on g after return, so later drawing on the same
                    // Graphics treats the plot corner as 0,0.
                    g.TranslateTransform(a, a);

                    if (afu)
                    {
                        b.Dispose();
                        b = new SolidBrush(Color.LightBlue);
                        float xf=0;
                        float wf=0;
                        // 13 is the number of rows in BG. Bands outside fmin..fmax get x values
                        // below 0 or beyond the plot width. With fmin=7 and pmc=56, the 14 to
                        // 14.35 band starts at 392 and is 19.6 wide.
                        for (int i = 0; i < 13; i++)
                        {
                            xf = Convert.ToSingle((pmc) * (BG[i, 0] - _fmin));
                            wf = Convert.ToSingle((pmc) * (BG[i, 1] - BG[i, 0]));
                            g.FillRectangle(b, xf,0, wf, yu);
                        }
                                   
                    }

                    g.DrawLine(p, 0, 0, 20 * dx, 0);
                    g.DrawLine(p, 0, yu, 20 * dx, yu);
                    g.DrawLine(p, 0, 0, 0, yu);
                    g.DrawLine(p, 20 * dx, 0, 20 * dx, yu);
                    g.DrawLine(p, 10 * dx, 0, 10 * dx, yu);

                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    // Dash-dot lines at every cell; solid lines then redraw every fifth row.
                    for (int i = 0; i <= 19; i++)
                        g.DrawLine(p, i * dx, 0, i * dx, yu);

                    for (int i = 0; i <= 19; i++)
                        g.DrawLine(p, 0, i * dy, 20 * dx, i * dy);

                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    g.DrawLine(p, 0, 5 * dy, 20 * dx, 5 * dy);
                    g.DrawLine(p, 0, 10 * dy, 20 * dx, 10 * dy);
                    g.DrawLine(p, 0, 15 * dy, 20 * dx, 15 * dy);
                    g.DrawLine(p, 0, 20 * dy, 20 * dx, 20 * dy);

                    Font f = new Font("Arial", 8);
                    b.Dispose();
                    b = new SolidBrush(Color.Black);

                    // Labels at 0, 1/4, 1/2, 3/4 and the full span, rounded to two decimals and
                    // drawn above and below the grid.
                    string _fs1 = Math.Round(_fmin, 2).ToString() + "MHz";
                    string _fs2 = Math.Round(_fmin + bf / 4, 2).ToString() + "MHz";
                    string _fs3 = Math.Round((_fmin + bf / 2), 2).ToString() + "MHz";
                    string _fs4 = Math.Round(_fmin + bf * 3 / 4, 2).ToString() + "MHz";
                    string _fs5 = Math.Round(_fmax, 2).ToString() + "MHz";


                    g.DrawString(_fs1, f, b, -8, -15);
                    g.DrawString(_fs2, f, b, 120, -15);
                    g.DrawString(_fs3, f, b, xm / 2 - 28, -15);
                    g.DrawString(_fs4, f, b, 378, -15);
                    g.DrawString(_fs5, f, b, xm - 60, -15);

                    g.DrawString(_fs1, f, b, -8, yu + 6);
                    g.DrawString(_fs2, f, b, 120, yu + 6);
                    g.DrawString(_fs3, f, b, xm / 2 - 28, yu + 6);
                    g.DrawString(_fs4, f, b, 378, yu + 6);
                    g.DrawString(_fs5, f, b, xm - 60, yu + 6);

                    f.Dispose();
                    b.Dispose();
                    p.Dispose();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a 0 to -40 dB scale on both sides, 10 dB per five rows, plus a dotted -3 dB line.
        /// Positions are relative to the origin moved in drawGrid.
        /// </summary>
        public static void drawVpRaster(Graphics g, int _xm, int _ym, int _a, double _fmin, double _fmax)
        {
            drawGrid(g, _xm, _ym, _a, _fmin, _fmax);
            Font f = new Font("Arial", 8);
            Brush b = new SolidBrush(Color.Black);

            g.DrawString("0", f, b, -10, -3);
            g.DrawString("dB", f, b, -20, 10);

            g.DrawString("0", f, b, xm - 2 * a, -3);
            g.DrawString("-10", f, b, -20, 5 * dy - 8);
            g.DrawString("-10", f, b, xm - 2 * a, 5 * dy - 8);
            g.DrawString("-20", f, b, -20, 10 * dy - 8);
            g.DrawString("-20", f, b, xm - 2 * a, 10 * dy - 8);
            g.DrawString("-30", f, b, -20, 15 * dy - 8);
            g.DrawString("-30", f, b, xm - 2 * a, 15 * dy - 8);
            g.DrawString("-40", f, b, -20, 20 * dy - 10);
            g.DrawString("-40", f, b, xm - 2 * a, 20 * dy - 10);

            Pen p1 = new Pen(Color.Blue);
            p1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            g.DrawLine(p1, 0, 33, 20 * dx, 33);//33,4=3dB; 66,7=6dB
            g.DrawString("-3", f, b, -15, 26);
            g.DrawString("-6", f, b, -15, 60);

            f.Dispose();
            b.Dispose();
            p1.Dispose();
        }

        /// <summary>
        /// Same layout with a ten times finer scale of 1 dB per five rows.
        /// </summary>
        public static void drawVpRasterLupe(Graphics g, int _xm, int _ym, int _a, double _fmin, double _fmax)
        {
            drawGrid(g, _xm, _ym, _a, _fmin, _fmax);
            Font f = new Font("Arial", 8);
            Brush b = new SolidBrush(Color.Black);

            g.DrawString("0", f, b, -10, -3);
            g.DrawString("dB", f, b, -20, 10);

            g.DrawString("0", f, b, xm - 2 * a, -3);
            g.DrawString("-1", f, b, -20, 5 * dy - 8);
            g.DrawString("-1", f, b, xm - 2 * a, 5 * dy - 8);
            g.DrawString("-2", f, b, -20, 10 * dy - 8);
            g.DrawString("-2", f, b, xm - 2 * a, 10 * dy - 8);
            g.DrawString("-3", f, b, -20, 15 * dy - 8);
            g.DrawString("-3", f, b, xm - 2 * a, 15 * dy - 8);
            g.DrawString("-4", f, b, -20, 20 * dy - 10);
            g.DrawString("-4", f, b, xm - 2 * a, 20 * dy - 10);

            Pen p1 = new Pen(Color.Blue);
            p1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            g.DrawLine(p1, 0, 56, 20 * dx, 56);//8,4=0,5dB; 16,7=1dB; 66,7=4dB
            g.DrawString("-0.5", f, b, -20, 50);

            f.Dispose();
            b.Dispose();
            p1.Dispose();
        }

        /// <summary>
        /// Plots one point at x = pmc*(f-fmin) and y = -mcv*vp, so 0 dB is the top edge and -40 dB
        /// the bottom. Example: a plot height of 400 gives mcv=10, and -3 dB lands 30 pixels down.
        /// </summary>
        public static void drawVp(Graphics g, double f, double fmin, double fmax, Color col, float w)
        {
            try
            {
                double _vp = CBP.getVp();//ausserhalb der Bandbreite liefert diese Funktion NaN!
                // NaN fails this comparison, so such points are skipped along with anything below
                // -40 dB.
                if (_vp >= -40)
                {
                    double mcv = (ym - 2 * a) / 40;

                    double x = f - fmin;
                    SolidBrush b = new SolidBrush(col);
                    float _v1 = Convert.ToSingle(pmc * x);
                    float _v2 = -Convert.ToSingle(mcv * _vp);
                    // Green and blue points use the caller's size w with a 2 pixel offset; other
                    // colours draw a fixed 7 by 7 square.
                    if (col == Color.Green | col == Color.Blue)
                        g.FillRectangle(b, _v1 - 2, _v2 - 2, w, w);
                    else
                        g.FillRectangle(b, _v1 - 4, _v2 - 4, 7, 7);//dicker Punkt wenn entweder fmin oder fmax 
                    b.Dispose();
                }

            }
            catch
            {
            }
        }
        //-----------------------------------------------------------------------------------------------------------
        public static void drawVpLupe(Graphics g, double f, double fmin, double fmax, Color col, float w)
        {
            double _vp = CBP.getVp();//ausserhalb der Bandbreite liefert diese Funktion NaN!
            // The 0.97 factor puts -4 dB at 97 percent of the plot height. There is no try/catch
            // here, so exceptions reach the caller.
            if (_vp >= -4)
            {
                double mcv = (ym - 2 * a) / 4*0.97;

                double x = f - fmin;
                SolidBrush b = new SolidBrush(col);
                float _v1 = Convert.ToSingle(pmc * x);
                float _v2 = -Convert.ToSingle(mcv * _vp);
                if (col == Color.Green | col == Color.Blue)
                    g.FillRectangle(b, _v1 - 2, _v2 - 2, w, w);
                else
                    g.FillRectangle(b, _v1 - 4, _v2 - 4, 7, 7);//dicker Punkt wenn entweder fmin oder fmax 
                b.Dispose();
            }
        }

    }
}
