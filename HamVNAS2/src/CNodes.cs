namespace HamVNAS2
{
    /// <summary>
    /// Size of the drawing grid: the count of grid points across (nX) and down (nY).
    /// </summary>
    public static class CNodes
    {
        public static int nX;
        public static int nY;
    }
}
