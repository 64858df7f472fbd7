/*
 * Designs a pi matching network between a resistive generator RG and a load RA + jXA, then draws
 * it with its part values. init stores the impedances, converts the load to its parallel form and
 * picks the smallest possible QB. calcValues then fills the shared static reactances that
 * drawGlied reads, so init must run before drawing. Impedances are in kilo-ohms, and om is scaled
 * so that om·1000/2π gives MHz, X/om gives µH and 1/(om·X) gives pF.
 */
using System;
using System.Drawing;
using HamVNAS2;

namespace WindowsFormsApplication1 {
  public static class CPiKoppler {
    private static double qb, rg, ra, xa, ra_, xa_;
    private static double x1, x2, x2_;
    private static double xl;

    public static double init(double Rg, double Ra, double Xa) {
      rg = Rg;
      ra = Ra;
      xa = Xa;
      // These are the parallel equivalent of the series load: ra_ in parallel with j·xa_ has the
      // same impedance as ra + j·xa. With xa = 0, xa_ becomes infinite, and calcValues skips it.
      ra_ = (ra * ra + xa * xa) / ra;
      xa_ = (ra * ra + xa * xa) / xa;
      // This is the minimum Q of an L section between the two resistances. For example, rg 0.05,
      // ra 0.2 and xa 0 give ra_ 0.2 and qb = √3 ≈ 1.73.
      if (rg > ra_) qb = Math.Sqrt(rg / ra_ - 1); else qb = Math.Sqrt(ra_ / rg - 1);
      calcValues(qb);
      return qb;
    }

    public static void calcValues(double Qb) {
      qb = Qb;
      if (rg >= ra_) {
        x1 = -rg / qb;
        // At the minimum QB the root's denominator is zero, so x2_ becomes infinite and the pi
        // collapses to an L network; drawGlied then leaves that capacitor out.
        x2_ = -ra_ * Math.Sqrt(rg / ra_ / (qb * qb + 1 - rg / ra_));
        // The series inductor cancels the series-equivalent reactance r²x/(r²+x²) of each shunt
        // capacitor taken across its own resistance.
        xl = -1 / (x1 / rg/rg  + 1/ x1) - 1 / (x2_/ ra_/ra_ + 1/ x2_);
      } else {
        x2_= -ra_ / qb;
        // This is the mirror case with the load side at the higher resistance; at the minimum QB,
        // x1 becomes infinite here instead.
        x1 = -rg * Math.Sqrt(ra_ / rg / (qb * qb + 1 - ra_ / rg));
        xl = -1 / (x2_ /ra_/ra_ + 1/x2_) - 1 / (x1 /rg/rg + 1/x1);
      }
      // Removes the load's own parallel reactance, so that 1/x2 = 1/x2_ − 1/xa_.
      if (xa == 0) x2 = x2_; else x2 = xa_ / (xa_ / x2_ - 1);

    }

    public static void drawGlied(Graphics g, double om) {
      Font f = new Font("Arial", 10);
      Brush b = new SolidBrush(Color.Black);


      CDrawPlus.drawWire(40, 120, 360, 120, 1, 2, g);
      CDrawPlus.drawWire(120, 100, 120, 120, 1, 2, g);
      CDrawPlus.drawWire(280, 100, 280, 120, 1, 2, g);

      CDrawPlus.drawWire(40, 40, 160, 40, 1, 2, g);
      CDrawPlus.drawWire(120, 40, 120, 60, 1, 2, g);
      CDrawPlus.drawWire(240, 40, 360, 40, 1, 2, g);
      CDrawPlus.drawWire(280, 40, 280, 60, 1, 2, g);

      CDrawPlus.drawDevice("RG", 40, 80, "E", 1, 2, g);
      CDrawPlus.drawDevice("ZA", 360, 80, "E", 1, 2, g);
      g.DrawString((rg * 1000).ToString("#0.0#") + "Ω", f, b, 50, 60);
      g.DrawString((ra * 1000).ToString("#0.0#") + "Ω", f, b, 380, 60);
      if (xa > 0) g.DrawString("+j"+(xa * 1000).ToString("#0.0#") + "Ω", f, b, 373, 80);  
      if (xa < 0) g.DrawString("-j" + (Math.Abs(xa * 1000)).ToString("#0.0#") + "Ω", f, b, 373, 80);
      // An inductive reactance of 1000 or more leaves an open gap, and one below 0.0001 is drawn
      // as a plain wire.
      if ((Math.Abs(xl) < 1000) & (Math.Abs(xl) >= 0.0001)) {
        CDrawPlus.drawDevice("L", 200, 40, "E", 1, 2, g);
        g.DrawString((xl / om).ToString("0.0#") + "µH", f, b, 180, 10);
      } else if (Math.Abs(xl) < 0.0001) CDrawPlus.drawWire(160, 40, 240, 40, 1, 2, g);

      // A capacitor whose reactance is at least 1000 times its resistance counts as absent and is
      // not drawn.
      if (Math.Abs(x1) < 1000 * rg) {
        CDrawPlus.drawDevice("C", 120, 80, "N", 1, 2, g);
        g.DrawString((-1 / om / x1).ToString("0.0#")+"pF", f, b, 130, 90);
      }
      if (Math.Abs(x2) < 1000 * ra) {
        CDrawPlus.drawDevice("C", 280, 80, "N", 1, 2, g);
        g.DrawString((-1 / om / x2).ToString("0.0#") + "pF", f, b, 290, 90);
      }
      // The bandwidth shown is 2F/QB.
      g.DrawString("F = "+(om*1000/2/Math.PI).ToString("#0.###MHz")+
        "    QB = "+qb.ToString("0.##")+
        "    (B ca. "+(om * 1000 / Math.PI / qb).ToString("0.0#MHz)"), f, b, 70, 130);
      f.Dispose();
      b.Dispose();
 
    }
  }
}
