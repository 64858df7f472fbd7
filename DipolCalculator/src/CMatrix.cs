/*
 * Builds a table of WinForms controls on a given form: one header row, then eleven rows of text
 * boxes and labels whose Name is "row.column", such as "4.7". The key handlers limit which
 * characters can be typed and turn edited boxes pink. The double-click handler reads the row back
 * out of a label's Name and passes it to the form. createMatrix stores the form in a static field,
 * so it must run before any double-click can be handled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DipolCalculator
{
    public static class CMatrix
    {
        /// <summary>
        /// Bold font shared by the F(MHz), Ra and Xa headers. lb is reused for each header in turn,
        /// so after createMatrix it holds only the last one.
        /// </summary>
        private static Font ft = new Font("Arial",9,FontStyle.Bold);
        private static Label lb = null;
        private static Form1 fr;

        /// <summary>
        /// Lets through digits, 'e', the comma and backspace (char 8), and swallows any other key
        /// by setting Handled. The minus sign is rejected, so boxes wired to this filter cannot
        /// take a negative value by typing.
        /// </summary>
        private static void keypressed(object sender, KeyPressEventArgs e)
        {
            if (!("1234567890e,".Contains(e.KeyChar) | e.KeyChar == (char)8)) e.Handled = true;
        }
        /// <summary>
        /// Same filter as keypressed, but the minus sign is also let through; it is attached to
        /// columns 7 and 9.
        /// </summary>
        private static void keypressed1(object sender, KeyPressEventArgs e)
        {
            if (!("1234567890e,-".Contains(e.KeyChar) | e.KeyChar == (char)8)) e.Handled = true;
        }
        /// <summary>
        /// Any key down in a column-1 box turns it pink. Nothing in this class sets the colour
        /// back.
        /// </summary>
        private static void keyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.BackColor = Color.Pink;
        }
        /// <summary>
        /// Only the red column-3 labels are wired to this. The row comes from the Name: for "3.3"
        /// the first two characters "3." end in a dot, so only "3" is kept; for "11.3" they are
        /// "11".
        /// </summary>
        private static void dblClick(object sender, MouseEventArgs e)
        {
            Label lab = (Label)sender;
            String name = lab.Name;
            String spoint = name.Substring(0, 2);
            if (spoint[1].ToString() == ".") spoint = name.Substring(0,1);

            int point = Convert.ToInt32(spoint);
            fr.myHandler(point,lab.Text,lab);
        }

        public static void createMatrix(int x0,int y0,Form1 frm)
        {
            // Kept for dblClick, which runs later and has no other way to reach the form.
            fr = frm;
            int h = 20;
            int dx = 5;
            int d = 50;

            // Header x offsets line up with the row columns below: F(MHz) over column 1, SWV over
            // 2, Typ over 3, L over 4, C over 5, Re to Xa over 6 to 9, then Wirkungsgrad, % and dB
            // over the last cells.
            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 10 + dx, y0+8, 55, h);
            lb.Text = "  F(MHz)";
            lb.Font = ft;
            lb.Name = "lbMHz";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 70 + dx, y0 + 8, 50, h);
            lb.Text = "SWV";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 80 + dx + d, y0 + 8, 50, h);
            lb.Text = "Typ";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 135 + dx + d, y0 + 8, 50, h);
            lb.Text = "L(µH)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 190 + dx + d, y0 + 8, 50, h);
            lb.Text = "C(pF)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 265 + dx + d, y0 + 8, 50, h);
            lb.Text = "Re(Ω)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 325 + dx + d, y0 + 8, 50, h);
            lb.Text = "Xe(Ω)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 400 + dx + d, y0 + 8, 50, h);
            lb.Text = "Ra(Ω)";
            lb.Font = ft;
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 465 + dx + d, y0 + 8, 50, h);
            lb.Text = "Χa(Ω)";
            lb.Font = ft;
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 590, y0 + 8, 80, h);
            lb.Text = "Wirkungsgrad";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 680, y0 + 8, 40, h);
            lb.Text = "%";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 725, y0 + 8, 50, h);
            lb.Text = "dB";
            frm.Controls.Add(lb);

            TextBox tb11=null;
            TextBox tb12=null;
            TextBox tb13=null;
            TextBox tb14=null;
            TextBox tb15=null;
            Label lb1=null;
            Label lb11=null;
            Label lb12=null;
            Label lb13=null;
            Label lb15=null;
            Label lb16 = null;
            Label lbe;
            Label lbI;

            int dy = 30;

            // Rows are 30 pixels apart, from y0+30 for row 1 to y0+330 for row 11, so they stay
            // below the header line at y0+8. The number i starts every Name, and dblClick depends
            // on that.
            for (int i = 1; i <= 11; i++)
            {
                // Column 1 is the only box that stays editable. It takes the filtered number keys
                // and turns pink on KeyDown.
                tb11 = new TextBox();
                tb11.Bounds = new Rectangle(x0 + 15 + dx, y0 + i * dy, 50, h);
                tb11.Name = i.ToString() + ".1";
                frm.Controls.Add(tb11);
                tb11.KeyPress += new KeyPressEventHandler(keypressed);
                tb11.KeyDown += new KeyEventHandler(keyDown);

                lb1 = new Label();
                lb1.Bounds = new Rectangle(x0 + 70 + dx, y0 + i * dy, 50, h);
                lb1.BorderStyle = BorderStyle.Fixed3D;
                lb1.Name = i.ToString() + ".2";
                lb1.Text = "";
                frm.Controls.Add(lb1);

                lb11 = new Label();
                lb11.Bounds = new Rectangle(x0 + 80 + dx + d, y0 + i * dy, 50, h);
                lb11.BorderStyle = BorderStyle.FixedSingle;
                lb11.ForeColor = Color.Red;
                lb11.Name = i.ToString() + ".3";
                frm.Controls.Add(lb11);

                lb11.MouseDoubleClick += new MouseEventHandler(dblClick);


                lb12 = new Label();
                lb12.Bounds = new Rectangle(x0 + 135 + dx + d, y0 + i * dy, 50, h);
                lb12.BorderStyle = BorderStyle.Fixed3D;
                lb12.Name = i.ToString() + ".4";
                frm.Controls.Add(lb12);

                lb13 = new Label();
                lb13.Bounds = new Rectangle(x0 + 190 + dx+d, y0 + i * dy, 50, h);
                lb13.BorderStyle = BorderStyle.Fixed3D;
                lb13.Name = i.ToString() + ".5";
                frm.Controls.Add(lb13);

                // Columns 6 to 9 are read-only boxes. Columns 6 and 8 use the filter without
                // minus, and 7 and 9 the one with minus.
                tb12 = new TextBox();
                tb12.Bounds = new Rectangle(x0 + 250 + dx + d, y0 + i * dy, 60, h);
                tb12.Name = i.ToString() + ".6";
                tb12.Text = "";
                frm.Controls.Add(tb12);
                tb12.BorderStyle = BorderStyle.Fixed3D;
                tb12.ReadOnly = true;
                tb12.KeyPress += new KeyPressEventHandler(keypressed);


                tb13 = new TextBox();
                tb13.Bounds = new Rectangle(x0 + 315 + dx + d, y0 + i * dy, 60, h);
                tb13.Name = i.ToString() + ".7";
                tb13.Text = "";
                frm.Controls.Add(tb13);
                tb13.BorderStyle = BorderStyle.Fixed3D;
                tb13.ReadOnly = true;
                tb13.KeyPress += new KeyPressEventHandler(keypressed1);


                tb14 = new TextBox();
                tb14.Bounds = new Rectangle(x0 + 385 + dx + d, y0 + i * dy, 60, h);
                tb14.Name = i.ToString() + ".8";
                frm.Controls.Add(tb14);
                tb14.BorderStyle = BorderStyle.Fixed3D;
                tb14.ReadOnly = true;
                tb14.KeyPress += new KeyPressEventHandler(keypressed);

                tb15 = new TextBox();
                tb15.Bounds = new Rectangle(x0 + 450 + dx + d, y0 + i * dy, 60, h);
                tb15.Name = i.ToString() + ".9";
                frm.Controls.Add(tb15);
                tb15.BorderStyle = BorderStyle.Fixed3D;
                tb15.ReadOnly = true;
                tb15.KeyPress += new KeyPressEventHandler(keypressed1);

                // A 40-wide lime label sits one pixel inside the 80-wide bordered label lbe.
                // Because it is added first, WinForms z-order draws it in front of lbe. Only the
                // lime label carries a row Name (".10").
                lbI = new Label();
                lbI.Bounds = new Rectangle(x0 +521 + dx + d, y0 + i * dy+1, 40, h-2);
                lbI.BackColor = Color.Lime;
                lbI.Name = i.ToString() + ".10";
                frm.Controls.Add(lbI);

                lbe = new Label();
                lbe.Bounds = new Rectangle(x0 + 520 + dx + d, y0 + i * dy, 80, h);
                lbe.BackColor = Color.Transparent;
                lbe.BorderStyle = BorderStyle.Fixed3D;
                frm.Controls.Add(lbe);

                lb15 = new Label();
                lb15.Bounds = new Rectangle(x0 + 660, y0 + i * dy, 50, h);
                lb15.BorderStyle = BorderStyle.Fixed3D;
                lb15.Name = i.ToString() + ".11";
                frm.Controls.Add(lb15);

                lb16 = new Label();
                lb16.Bounds = new Rectangle(x0 + 710+dx, y0 + i * dy, 50, h);
                lb16.BorderStyle = BorderStyle.Fixed3D;
                lb16.Name = i.ToString() + ".12";
                frm.Controls.Add(lb16);
            }
        }
    }
}
