/*
 * Draws known shapes with the two CDrawPlus helpers onto 100 × 100 bitmaps and checks single
 * pixels. This pins down the exact edges of points and rectangles and the rounding of float
 * coordinates. Each helper's static g is set in a using statement and disposed before the bitmap
 * is read.
 */
using System.Drawing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// KARK's and Spule's CDrawPlus draw on their static Graphics g.
    /// </summary>
    public class DrawPlusTests
    {
        /// <summary>
        /// Colours are compared as ARGB values, because GetPixel returns unnamed colours that never
        /// equal a named Color.
        /// </summary>
        private static readonly int red = Color.Red.ToArgb();
        private static readonly int blue = Color.Blue.ToArgb();
        private static readonly int white = Color.White.ToArgb();

        [Fact]
        public void KarkDrawsPointsLinesTextAndRectangles()
        {
            using (Bitmap bm = new Bitmap(100, 100))
            {
                using (KARK.CDrawPlus.g = Graphics.FromImage(bm))
                {
                    KARK.CDrawPlus.g.Clear(Color.White);
                    KARK.CDrawPlus.drawPoint(10, 10, 3, Color.Red);
                    KARK.CDrawPlus.drawLine(0, 50, 99, 50, 1, Color.Blue);
                    KARK.CDrawPlus.fillRec(20, 20, 30, 40, Color.Red);
                    KARK.CDrawPlus.drawText("Text", 40, 60, 10, Color.Black);
                }
                // d = 3 gives a 5x5 square from 8 to 12.
                Assert.Equal(red, bm.GetPixel(8, 8).ToArgb());
                Assert.Equal(red, bm.GetPixel(12, 12).ToArgb());
                Assert.Equal(white, bm.GetPixel(13, 13).ToArgb());
                // Any pixel of the one-pixel line at y = 50 will do; 70 lies well inside its 0 to
                // 99 span.
                Assert.Equal(blue, bm.GetPixel(70, 50).ToArgb());
                // (x2, y2) is the far corner, not a size.
                Assert.Equal(red, bm.GetPixel(29, 39).ToArgb());
                Assert.Equal(white, bm.GetPixel(30, 40).ToArgb());
                // The text only has to leave some ink in the 40 × 20 box below its origin.
                Assert.True(inked(bm, 40, 60, 40, 20));
            }
        }

        [Fact]
        public void SpuleDrawsPointsLinesTextAndRectangles()
        {
            using (Bitmap bm = new Bitmap(100, 100))
            {
                using (Spule.CDrawPlus.g = Graphics.FromImage(bm))
                {
                    // The white background is painted with the helper's own fillRec.
                    Spule.CDrawPlus.fillRec(0, 0, 100, 100, Color.White);
                    Spule.CDrawPlus.drawPoint(10.5f, 10.5f, 2, Color.Red);
                    Spule.CDrawPlus.drawLine(0, 50, 99, 50, 1, Color.Blue);
                    Spule.CDrawPlus.fillRec(20.4f, 20, 30.6f, 40, Color.Red);
                    Spule.CDrawPlus.drawText("Text", 40, 60, 10, Color.Black);
                }
                // 10.5 + 1 - 2 = 9.5 rounds to the even 10, so the 3x3 square covers 10 to 12.
                Assert.Equal(white, bm.GetPixel(9, 9).ToArgb());
                Assert.Equal(red, bm.GetPixel(10, 10).ToArgb());
                Assert.Equal(red, bm.GetPixel(12, 12).ToArgb());
                Assert.Equal(blue, bm.GetPixel(70, 50).ToArgb());
                // The corners round to 20 and 31.
                Assert.Equal(red, bm.GetPixel(20, 20).ToArgb());
                Assert.Equal(red, bm.GetPixel(30, 39).ToArgb());
                Assert.Equal(white, bm.GetPixel(31, 39).ToArgb());
                Assert.True(inked(bm, 40, 60, 40, 20));
            }
        }

        private static bool inked(Bitmap bm, int x0, int y0, int w, int h)
        {
            // Any non-white pixel counts, since anti-aliased text is not pure black.
            for (int x = x0; x < x0 + w; x++)
                for (int y = y0; y < y0 + h; y++)
                    if (bm.GetPixel(x, y).ToArgb() != white) return true;
            return false;
        }
    }
}
