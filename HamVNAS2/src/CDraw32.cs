/*
 * Draws schematic symbols and lines into a PictureBox through GDI calls on a device context taken
 * from a temporary Graphics object. drawDevice picks an orientation and a pen, then draws a symbol
 * shape by shape through trans, dwl, dwr and dwc. Each shape is given in device-local units around
 * a centre point. drawLine and drawFrame use the same pen setup and mix mode for a single line or
 * rectangle. All of them share static fields, so a caller's settings and the last computed corners
 * stay in place between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HamVNAS2
{
    public class CDraw32
    {
        /// <summary>
        /// Public so callers can change the colour used by the highlighted modes; it is read each
        /// time a pen is built.
        /// </summary>
        public static Color _clrClick = Color.Red;
        /// <summary>
        /// Orientation (_si, _co), origin, scale sign and mode of the current drawDevice call, set
        /// at its start and read by trans.
        /// </summary>
        private static int _mod, _si, _co, _x0, _y0, _sf;
        private static Color _clr;
        private static int _stl, _wid;//style width
        /// <summary>
        /// Screen corners produced by trans and consumed right after by the dw helpers.
        /// </summary>
        private static int x1, y1, x2, y2;
        /// <summary>
        /// Device context valid only between GetHdc and the release at the end of each public
        /// method; the dw helpers draw through it.
        /// </summary>
        private static IntPtr _hdc;

        /// <summary>
        /// Rotates local offsets by a quarter-turn multiple and scales dy by _sf; local +dy points
        /// up because screen y grows downward. Example with dir "N", x0=100, y0=200, sf=1: (-40,0)
        /// maps to (100,240) and (40,0) to (100,160), so the device axis runs vertically.
        /// </summary>
        static void trans(int dx1, int dy1, int dx2, int dy2)
        {
            x1 = _x0 + dx1 * _co - _sf * dy1 * _si; y1 = _y0 - _sf * dy1 * _co - dx1 * _si;
            x2 = _x0 + dx2 * _co - _sf * dy2 * _si; y2 = _y0 - _sf * dy2 * _co - dx2 * _si;
        }
        static void dwl(int dx1, int dy1, int dx2, int dy2)
        {
            trans(dx1, dy1, dx2, dy2);
            GDI32.MoveToEx(_hdc, x1, y1, IntPtr.Zero); GDI32.LineTo(_hdc, x2, y2);
        }
        static void dwr(int dx1, int dy1, int dx2, int dy2)
        {
            trans(dx1, dy1, dx2, dy2);
            GDI32.Rectangle(_hdc, x1, y1, x2, y2);
        }
        static void dwc(int dx1, int dy1, int dx2, int dy2)
        {
            trans(dx1, dy1, dx2, dy2);
            GDI32.Ellipse(_hdc, x1, y1, x2, y2);
        }
        /// <summary>
        /// tp selects the symbol, dir one of N/E/S/W, and sf multiplies local y, so -1 mirrors the
        /// symbol across its axis.
        /// </summary>
        public static void drawDevice(string tp, int x0, int y0, string dir, int sf, int mode, PictureBox pb)
        {
            _mod = mode; _x0 = x0; _y0 = y0; _sf = sf;
            // Any other dir leaves _si and _co from the previous call, so the symbol keeps the
            // last orientation.
            switch (dir)
            {
                case "N": _si = 1; _co = 0; break;
                case "E": _si = 0; _co = 1; break;
                case "S": _si = -1; _co = 0; break;
                case "W": _si = 0; _co = -1; break;
            }
            Graphics _gfx = pb.CreateGraphics();
            _hdc = _gfx.GetHdc();
            // Any mode outside this list leaves colour, style and width from whatever drew last,
            // including drawLine or drawFrame.
            switch (mode)
            {
                case 11: _clr = Color.Black; _stl = 2; _wid = 1; break;
                case 12: _clr = Color.Black; _stl = 0; _wid = 1; break;
                case 13: _clr = Color.Black; _stl = 0; _wid = 2; break;
                case 15: _clr = _clrClick; _stl = 2; _wid = 3; break;
                case 16: _clr = _clrClick; _stl = 0; _wid = 3; break;
                case 17: _clr = _clrClick; _stl = 0; _wid = 3; break;
            }
            // The same mix mode is set in all three public methods, so all their drawing combines
            // with the pixels already in the PictureBox the same way.
            GDI32.SetROP2(_hdc, 10);
            int hpen_1 = GDI32.CreatePen(_stl, _wid, ColorTranslator.ToWin32(_clr));
            // The previous pen is kept so it can be reselected before the new one is deleted.
            int hpen_2 = GDI32.SelectObject(_hdc, hpen_1);
            // An unknown tp draws nothing, but the pen is still created and freed.
            switch (tp)
            {
                case "R":
                    dwl(-40, 0, -25, 0);
                    dwr(-27, 12, 27, -12);
                    dwl(25, 0, 40, 0);
                    break;
                case "C":
                    dwl(-20, 0, -10, 0);
                    dwr(-10, 20, -3, -20);
                    dwr(3, 20, 10, -20);
                    dwl(10, 0, 20, 0);
                    break;
                case "L":
                    // Forces sf to 1 for this call only, so this symbol ignores the caller's
                    // mirroring; _sf is reset at the next drawDevice.
                    _sf = 1; dwl(-40, 0, -30, 0);
                    dwr(-30, 10, 30, 0);
                    dwl(30, 0, 40, 0);
                    break;
                case "La":
                    dwl(-60, 0, -40, 0);
                    dwr(-40, 10, 40, 0);
                    dwl(60, 0, 40, 0);
                    dwl(0, 0, 0, -20);
                    break;
                case "Laa":
                    _sf = 1; dwl(-60, 0, -40, 0);
                    dwr(-40, 10, 40, 0);
                    dwl(60, 0, 40, 0);
                    dwl(-20, 0, -20, -20);
                    dwl(20, 0, 20, -20);
                    break;
                case "U2":
                    dwl(-40, 20, -30, 20);
                    dwr(-30, 20, 30, 10);
                    dwl(30, 20, 40, 20);

                    dwl(-30, 0, 30, 0);
                    dwl(-40, -20, -30, -20);
                    dwr(-30, -10, 30, -20);
                    dwl(30, -20, 40, -20);
                    break;
                case "U3":
                    _sf = 1; dwl(-40, -40, -30, -40);

                    dwr(-30, -30, 30, -40);
                    dwl(30, -40, 40, -40);
                    dwl(-40, 0, -30, 0);
                    dwr(-30, 10, 30, 0);
                    dwl(30, 0, 40, 0);
                    dwl(-40, 40, -30, 40);
                    dwr(-30, 50, 30, 40);
                    dwl(30, 40, 40, 40);
                    break;
                case "UE":
                    dwl(-20, +60, -20, +40);
                    dwl(-20, -40, -20, -60);
                    dwl(20, 60, 20, 40);
                    dwl(20,-40,20,-60);
                    dwr(-30, 40, -10, -40);
                    dwr(10, 40, 30, -40);
                    dwl(0, 40, 0, -40);
                    break;
                case "KK":
                    dwl(-40, 0, 40, 0);
                    dwr(-30, 5, 30, -5);
                    dwl(0, -5, 0, -20);
                    break;
                case "BK":
                    dwl(-40, 5, 40, 5);
                    dwl(-40, -5, 40, -5);
                    dwl(-40, 5, -40, 20);
                    dwl(40, 5, 40, 20);
                    dwl(-40, -5, -40, -20);
                    dwl(40, -5, 40, -20);
                    break;
                case "RG":
                    dwl(0, 40, 0, 30);
                    dwr(-8, 30, 8, 0);
                    dwl(0, 0, 0, -40);
                    dwc(-12, -6, 12, -30);
                    break;
                case "ZA":
                    dwl(0, 40, 0, 20);
                    dwr(-10, 20, 10, -20);
                    dwl(0, -20, 0, -40);
                    break;
                case "VNA":
                    dwl(0, 40, 0, 20);
                    dwr(-10, 20, 10, -20);
                    dwl(0, -20, 0, -40);
                    break;
                case "DIP":
                    dwl(0, 40, 0, 5);
                    dwl(0, 5, 20, 5);
                    dwl(21, 5, 21, 60);

                    dwl(0, -40, 0, -5);
                    dwl(0, -5, 20, -5);
                    dwl(21, -5, 21, -60);
                    break;
                case "GP":
                    dwl(0, 40, 0, 5);
                    dwl(0, 5, 20, 5);
                    dwl(21, 5, 21, 60);

                    dwl(0, -40, 0, -5);
                    dwl(0, -5, 40, -5);
                    break;
                case "VM":
                    dwl(-40, 0, -10, 0);
                    dwr(-10, 10, 10, -10);
                    dwl(10, 0, 40, 0);
                    break;
                // "T" and "B" share one drawing.
                case "T":
                case "B":
                    dwl(-40, 0, -13, 0);
                    dwr(-13, 20, -10, -20);
                    dwl(-10, -10, 20, -40);
                    dwl(-10, 10, 20, 40);
                    break;
            }
            // Reselecting the old pen returns ours, which is then deleted; deleting it while still
            // selected would be skipped by GDI and leak the pen.
            GDI32.DeleteObject(GDI32.SelectObject(_hdc, hpen_2));
            GDI32.ReleaseDC(IntPtr.Zero, _hdc);
            _gfx.Dispose();
        }
        /// <summary>
        /// Coordinates are raw PictureBox pixels with no transform; d is not read.
        /// </summary>
        public static void drawLine(int xa, int ya, int xb, int yb, int d, int mode, PictureBox pb)
        {
            // Same mode table as drawDevice except the widths for 15, 16 and 17 (1, 5, 5 instead
            // of 3, 3, 3).
            switch (mode)
            {
                case 11: _clr = Color.Black; _stl = 2; _wid = 1; break;
                case 12: _clr = Color.Black; _stl = 0; _wid = 1; break;
                case 13: _clr = Color.Black; _stl = 0; _wid = 2; break;
                case 15: _clr = _clrClick; _stl = 2; _wid = 1; break;
                case 16: _clr = _clrClick; _stl = 0; _wid = 5; break;
                case 17: _clr = _clrClick; _stl = 0; _wid = 5; break;
            }
            Graphics _gfx = pb.CreateGraphics();
            _hdc = _gfx.GetHdc();
            GDI32.SetROP2(_hdc, 10);
            int hpen_1 = GDI32.CreatePen(_stl, _wid, ColorTranslator.ToWin32(_clr));
            int hpen_2 = GDI32.SelectObject(_hdc, hpen_1);
            GDI32.MoveToEx(_hdc, xa, ya, IntPtr.Zero);
            GDI32.LineTo(_hdc, xb, yb);
            GDI32.DeleteObject(GDI32.SelectObject(_hdc, hpen_2));
            GDI32.ReleaseDC(IntPtr.Zero, _hdc);
            _gfx.Dispose();
        }
        public static void drawFrame(int xa, int ya, int xb, int yb, PictureBox pb)
        {
            // Fixed blue pen with the same style value as modes 11 and 15; these values stay in
            // the shared fields afterward.
            _clr = Color.Blue; _stl = 2; _wid = 1;
            Graphics _gfx = pb.CreateGraphics();
            _hdc = _gfx.GetHdc();
            GDI32.SetROP2(_hdc, 10);
            int hpen_1 = GDI32.CreatePen(_stl, _wid, ColorTranslator.ToWin32(_clr));
            int hpen_2 = GDI32.SelectObject(_hdc, hpen_1);
            GDI32.MoveToEx(_hdc, xa, ya, IntPtr.Zero);
            GDI32.Rectangle(_hdc, xa, ya, xb, yb);
            GDI32.DeleteObject(GDI32.SelectObject(_hdc, hpen_2));
            GDI32.ReleaseDC(IntPtr.Zero, _hdc);
            _gfx.Dispose();
        }
    }
    }
