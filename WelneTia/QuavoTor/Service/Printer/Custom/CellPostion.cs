namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 单元格位置：X 为起始列，Width 为所占列数（Y、Height 为行方向）
    /// </summary>
    public struct CellPostion
    {
        public CellPostion(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
