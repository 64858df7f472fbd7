/*
 * Designs a T matching network from generator RG to load RA + jXA, with two series capacitors and
 * a shunt inductor between them, and draws it. init sweeps the Q of the load-side section upward
 * in steps of 0.001 and keeps the first value at which every element is realizable. calcValues
 * sets the shared static reactances that drawGlied reads, so init must come first. Units match the
 * pi coupler: kilo-ohms, µH and pF.
 */
using System;
using System.Drawing;
using HamVNAS2;

namespace WindowsFormsApplication1 {
  public static class CTKoppler {
    private static double qb, qbm, rg, ra, xa, ra_, x1, x1_, x2, x2_, x2c, bl;
    public static double init(double Rg, double Ra, double Xa) {
      rg = Rg;
      ra = Ra;
      xa = Xa;
      double q = -0.001;
      // The sweep starts at q = 0, and if no q below 200 qualifies it ends near 200. For example,
      // rg 0.05, ra 0.2 and xa 0 pass at q = 0, giving x1 ≈ −0.0866 and a shown QB of about 1.73.
      while (q < 200) {
        q += 0.001;
        calcValues(q);
        // When rg exceeds ra_, x1 is NaN, so every comparison fails and the sweep moves on.
        if ((x1 <= 0) & (x2c <= 0) & (bl <= 0)) break;
      }
      qb = q;
      calcValues(qb);
      return qb;
    }

    public static string calcValues(double q) {
      string res = "";
      x2 = -q * ra;
      // The load-side capacitor must also cancel the load's own reactance xa.
      x2c = x2 - xa;
      // This is the parallel resistance of ra in series with x2; it must reach rg so the generator
      // side can step down to it.
      ra_ = ra * (1 + q * q);
      if (rg > ra_) res = "Koppler ist nicht realisierbar!";
      x2_ = ra * ra * (1 + q * q) / x2;
      // This is the generator-side series reactance of the L section from ra_ down to rg.
      x1 = -Math.Sqrt(rg * (ra_ - rg));
      x1_ = (rg * rg + x1 * x1) / x1;
      double c1 = -1 / x1_;
      double c2 = -1 / x2_;
      // The shunt inductor's susceptance cancels the parallel-equivalent susceptances of both
      // series capacitors.
      bl = -(c1 + c2);
      double g1 = -x1 / rg;
      // The loaded Q shown in the drawing is the sum of both sections' Q values.
      qbm = g1 + q;
      return res;
    }

    public static void drawGlied(Graphics g, double om) {
      Font f = new Font("Arial", 10);
      Brush b = new SolidBrush(Color.Black);

      CDrawPlus.drawWire(40, 120, 360, 120, 1, 2, g);

      CDrawPlus.drawWire(40, 40, 100, 40, 1, 2, g);
      CDrawPlus.drawWire(140, 40, 260, 40, 1, 2, g);
      CDrawPlus.drawWire(300, 40, 360, 40, 1, 2, g);

      CDrawPlus.drawDevice("RG", 40, 80, "E", 1, 2, g);
      CDrawPlus.drawDevice("ZA", 360, 80, "E", 1, 2, g);
      // The shunt inductor is drawn only when its susceptance is noticeable, and a series
      // capacitor whose reactance is below 0.001 of its resistance becomes a wire.
      if (Math.Abs(bl) > 0.001) {
        CDrawPlus.drawDevice("L", 200, 80, "N", 1, 2, g);
        g.DrawString((-1 / bl / om).ToString("0.0#") + "µH", f, b, 205, 80);
      }
      if (Math.Abs(x1) < 0.001 * rg) CDrawPlus.drawWire(100, 40, 140, 40, 1, 2, g);
      else {
        CDrawPlus.drawDevice("C", 120, 40, "E", 1, 2, g);
        g.DrawString((-1 / om / x1).ToString("0.0#") + "pF", f, b, 135, 20);
      }
      if (Math.Abs(x2c) < 0.001 * ra) CDrawPlus.drawWire(260, 40, 300, 40, 1, 2, g);
      else {
        CDrawPlus.drawDevice("C", 280, 40, "E", 1, 2, g);
        g.DrawString((-1 / om / x2c).ToString("0.0#") + "pF", f, b, 300, 20);
      }

      g.DrawString((rg * 1000).ToString("#0.0#") + "Ω", f, b, 50, 60);
      g.DrawString((ra * 1000).ToString("#0.0#") + "Ω", f, b, 380, 60);
      if (xa > 0) g.DrawString("+j" + (xa * 1000).ToString("#0.0#") + "Ω", f, b, 373, 80);
      if (xa < 0) g.DrawString("-j" + (Math.Abs(xa * 1000)).ToString("#0.0#") + "Ω", f, b, 373, 80);
      g.DrawString("F = " + (om * 1000 / 2 / Math.PI).ToString("#0.###MHz") +
        "    QB = " + qbm.ToString("0.##") +
        "    (B ca. " + (om * 1000 / Math.PI / qbm).ToString("0.0#MHz)"), f, b, 70, 130);
      f.Dispose();
      b.Dispose();
    }

  }
}
