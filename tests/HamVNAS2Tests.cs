using System.Drawing;
using HamVNAS2;
using Xunit;

namespace Tests
{
    public class HamVNAS2Tests
    {
        private static Bitmap draw(string typ)
        {
            Bitmap bm = new Bitmap(200, 200);
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                CDrawPlus.drawDevice(typ, 100, 100, "E", 1, 1, g);
            }
            return bm;
        }

        [Fact]
        public void DrawDeviceDrawsTheArrowForTAndNotForB()
        {
            // The arrow stroke from (5, -30) lands at (105, 130), beside the lead through (105, 125).
            int white = Color.White.ToArgb();
            Assert.NotEqual(white, draw("T").GetPixel(105, 130).ToArgb());
            Assert.Equal(white, draw("B").GetPixel(105, 130).ToArgb());
            Assert.NotEqual(white, draw("B").GetPixel(105, 125).ToArgb());
        }
    }
}
