/*
 * Static helpers that draw points, lines, text and filled rectangles on the shared Graphics g,
 * creating and disposing a brush, pen or font on each call; g must be assigned before any of them
 * runs.
 */
using System;
using System.Drawing;

namespace KARK
{
    public static class CDrawPlus
    {
        public static Graphics g;
        public static void drawPoint(float x, float y, int d, Color cr)
        {
            float x1, y1, d2;
            // The square is 2d-1 wide and centred on (x,y): for d=3 it spans x-2 to x+2, and for
            // d=1 it covers only the pixel at (x,y).
            x1 = x + 1 - d;
            y1 = y + 1 - d;
            d2 = 2 * d - 1;

            SolidBrush myBrush = new System.Drawing.SolidBrush(cr);
            g.FillRectangle(myBrush, x1, y1, d2, d2);
            myBrush.Dispose();
        }
        public static void drawLine(float x1, float y1, float x2, float y2, int d, Color cr)
        {
            Pen myPen = new Pen(cr, d);
            g.DrawLine(myPen, x1, y1, x2, y2);
            myPen.Dispose();
        }
        public static void drawText(string txt, float x, float y, int sz, Color cr)
        {
            using (Font font = new Font("Arial", sz))
            using (SolidBrush brush = new SolidBrush(cr))
                g.DrawString(txt, font, brush, x, y);
        }
		public static void fillRec(float x1, float y1, float x2, float y2, Color cr)
        {
            System.Drawing.Brush myBrush = new System.Drawing.SolidBrush(cr);
			// (x2,y2) is the opposite corner, not a size; width and height are the differences
			// after rounding to int.
			int x = System.Convert.ToInt32(x1);
			int y = System.Convert.ToInt32(y1);
			int dx = System.Convert.ToInt32(x2);
			int dy = System.Convert.ToInt32(y2);
			System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(x, y, dx-x, dy-y);
			g.FillRectangle(myBrush, rectangle);
            myBrush.Dispose();
        }
    }
}
