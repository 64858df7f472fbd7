/*
 * Holds one straight schematic wire as two integer endpoints, (X1,Y1) and (X2,Y2). The synthesis
 * code keeps or removes wires by comparing these coordinates against fixed positions.
 */
using System;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class CWire
    {
        private int _x1;
        private int _y1;
        private int _x2;
        private int _y2;

        public int X1
        {
            get { return _x1; }
            set { _x1 = value; }
        }

        public int Y1
        {
            get { return _y1; }
            set { _y1 = value; }
        }

        public int X2
        {
            get { return _x2; }
            set { _x2 = value; }
        }

        public int Y2
        {
            get { return _y2; }
            set { _y2 = value; }
        }
    }
}
