/*
 * Static helpers that draw points, lines, text and filled rectangles in a given color onto the
 * shared Graphics in g, which must be set before any call.
 */
using System;

using System.Drawing;
 
namespace Spule
{
    public static class CDrawPlus
	{ 
		public static Graphics g;

		public static void drawPoint(float x, float y, int d, Color cr)
        {
			// The square starts at the rounded point minus d-1 and has side 2d-1; for x = 10 and d
			// = 2 it starts at 9 with side 3, covering pixels 9 to 11.
			float x1 = Convert.ToInt32(x + 1 - d), 
				  y1 = Convert.ToInt32(y + 1 - d), 
				  d1 = 2 * d - 1;
			SolidBrush br = new SolidBrush(cr);
			g.FillRectangle(br, x1, y1, d1, d1);
			br.Dispose();
		}

		public static void drawLine(float x1, float y1, float x2, float y2, int d, Color cr)
		{
			Pen p = new Pen(cr, d);
			g.DrawLine(p, x1, y1, x2, y2);
			p.Dispose();
		}

		public static void drawText(string txt, float x, float y, int sz, Color cr)
		{
			using (Font font = new Font("Arial", sz))
			using (SolidBrush brush = new SolidBrush(cr))
				g.DrawString(txt, font, brush, x, y);
		}

		public static void fillRec(float x1, float y1, float x2, float y2, Color cr)
		{
			int x3 = Convert.ToInt32(x1),
				y3 = Convert.ToInt32(y1),
				x4 = Convert.ToInt32(x2),
				y4 = Convert.ToInt32(y2);
			Brush b = new SolidBrush(cr);
			// Corners are rounded first, so width and height are differences of the rounded ends.
			Rectangle r = new Rectangle(x3, y3, x4-x3, y4-y3);
			g.FillRectangle(b, r);
			b.Dispose();
		}
	}

}
