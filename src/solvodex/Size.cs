namespace solvodex
{
    /// <summary>
    /// A width and height in whole pixels, e.g. the 4096 x 4096 of a slate batch's atlas.
    /// </summary>
    public struct Size : IRect
    {
        private int _width;
        private int _height;

        public Size(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public int width
        {
            get
            { return _width; }
        }

        public int height
        {
            get
            { return _height; }
        }
    }
}
