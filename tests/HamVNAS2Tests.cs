/*
 * Checks HamVNAS2's pin geometry and drawing by rendering onto a white 1000 × 250 bitmap and
 * reading pixels at known places. Device pins come from CDevice's constructor and follow its
 * direction and SF. Drawing goes through the static CDrawPlus and, for the raster, through the
 * static node counts in CNodes.
 */
using System.Drawing;
using HamVNAS2;
using Xunit;

namespace Tests
{
    public class HamVNAS2Tests
    {
        private static readonly int white = Color.White.ToArgb();
        private static readonly int black = Color.Black.ToArgb();

        private static Bitmap canvas(System.Action<Graphics> draw)
        {
            // The bitmap is returned after the Graphics is disposed, so everything drawn is
            // already in it.
            Bitmap bm = new Bitmap(1000, 250);
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                draw(g);
            }
            return bm;
        }

        private static Bitmap draw(string typ)
        {
            // Every drawn device sits at (100, 100) facing east, with only the first six arguments
            // given.
            return canvas(g => CDrawPlus.drawDevice(typ, 100, 100, "E", 1, 1, g));
        }

        [Fact]
        public void PinsFollowTheRotationOfTheDevice()
        {
            CDevice t = new CDevice("T", 100, 100, "N", 1);
            // Facing north, J and L lie 40 to the left and right of the origin and 20 above it,
            // and K lies 40 below it.
            Assert.Equal(new[] { 60, 80, 100, 140, 140, 80 }, new[] { t.XJ, t.YJ, t.XK, t.YK, t.XL, t.YL });
        }

        [Fact]
        public void SFMirrorsThePinsAcrossTheDevice()
        {
            CDevice t = new CDevice("T", 100, 100, "E", 1);
            Assert.Equal(new[] { 120, 60, 120, 140 }, new[] { t.XJ, t.YJ, t.XL, t.YL });
            // Setting SF after construction swaps J and L at once, while K stays where it was.
            t.SF = -1;
            Assert.Equal(new[] { 120, 140, 120, 60 }, new[] { t.XJ, t.YJ, t.XL, t.YL });
            Assert.Equal(new[] { 60, 100 }, new[] { t.XK, t.YK });
        }

        [Fact]
        public void DrawDeviceDrawsAResistorAroundItsOrigin()
        {
            Bitmap bm = draw("R");
            // The origin pixel is marked in clrClick. The leads reach 40 to either side, and the
            // body's edge at y = 92 is black while y = 95 inside it stays white.
            Assert.Equal(CDrawPlus.clrClick.ToArgb(), bm.GetPixel(100, 100).ToArgb());
            Assert.Equal(black, bm.GetPixel(60, 100).ToArgb());
            Assert.Equal(black, bm.GetPixel(140, 100).ToArgb());
            Assert.Equal(black, bm.GetPixel(100, 92).ToArgb());
            Assert.Equal(white, bm.GetPixel(100, 95).ToArgb());
        }

        [Fact]
        public void DrawDeviceDrawsTheArrowForTAndNotForB()
        {
            // The arrow stroke from (5, -30) lands at (105, 130), beside the lead through (105, 125).
            Assert.NotEqual(white, draw("T").GetPixel(105, 130).ToArgb());
            Bitmap b = draw("B");
            Assert.Equal(white, b.GetPixel(105, 130).ToArgb());
            Assert.NotEqual(white, b.GetPixel(105, 125).ToArgb());
        }

        [Fact]
        public void DrawWireDrawsInTheColourOfItsModeWithBlackEnds()
        {
            Bitmap bm = canvas(g =>
            {
                CDrawPlus.drawWire(10, 10, 90, 10, 1, 1, g);
                CDrawPlus.drawWire(10, 30, 90, 30, 1, 0, g);
            });
            Assert.Equal(black, bm.GetPixel(50, 10).ToArgb());
            // Mode 0 draws the wire in light yellow, while its end at x = 90 is still black.
            Assert.Equal(Color.LightYellow.ToArgb(), bm.GetPixel(50, 30).ToArgb());
            Assert.Equal(black, bm.GetPixel(90, 30).ToArgb());
        }

        [Fact]
        public void DrawRasterPutsOneDotPerNode()
        {
            // These static counts stay set for later tests and for any other drawing.
            CNodes.nX = 3;
            CNodes.nY = 2;
            Bitmap bm = canvas(CDrawPlus.drawRaster);
            int dots = 0;
            for (int x = 0; x < 100; x++)
                for (int y = 0; y < 100; y++)
                    if (bm.GetPixel(x, y).ToArgb() == black) dots++;
            // 3 × 2 nodes give exactly six black pixels in the top-left 100 × 100 corner, one of
            // them at (59, 39).
            Assert.Equal(6, dots);
            Assert.Equal(black, bm.GetPixel(59, 39).ToArgb());
        }

        [Fact]
        public void FillSegmentFillsOneColumnInsideItsBorders()
        {
            Bitmap bm = canvas(g =>
            {
                CDrawPlus.fillSegment(g, Color.Red, 1);
                CDrawPlus.fillSegment(g, Color.Red, 5);
            });
            int red = Color.Red.ToArgb();
            // Both segments fall in the column from x = 201 to 398 and together reach from y = 20
            // to 239; the border pixels at x = 200, x = 399 and y = 19 stay white.
            Assert.Equal(red, bm.GetPixel(201, 20).ToArgb());
            Assert.Equal(red, bm.GetPixel(398, 239).ToArgb());
            Assert.Equal(white, bm.GetPixel(200, 20).ToArgb());
            Assert.Equal(white, bm.GetPixel(399, 20).ToArgb());
            Assert.Equal(white, bm.GetPixel(201, 19).ToArgb());
        }

        [Fact]
        public void CreateBarFillsItsFrameInProportionToVp()
        {
            Bitmap bm = canvas(g => CDrawPlus.createBar(g, 1, Color.Lime, 0.8, -1));
            int lime = Color.Lime.ToArgb();
            // Column 1: frame from x = 239, fill from 240, 1.19 px per percent.
            Assert.Equal(black, bm.GetPixel(239, 8).ToArgb());
            Assert.Equal(lime, bm.GetPixel(240, 8).ToArgb());
            // vp = 0.8 gives 80 × 1.19 = 95.2 px, so the fill covers x = 240 to 334 and stops
            // before 335.
            Assert.Equal(lime, bm.GetPixel(334, 8).ToArgb());
            Assert.NotEqual(lime, bm.GetPixel(335, 8).ToArgb());
        }
    }
}
