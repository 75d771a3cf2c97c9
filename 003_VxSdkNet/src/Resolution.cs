using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// Stores a width and height as ints, both 0 until set; any value, negative included, is
    /// accepted.
    /// </summary>
    public class Resolution {
        private int width;
        private int height;

        public Resolution()
        {
        }

        public int Width
        {
            set { width = value; }
            get { return width; }
        }
        public int Height
        {
            set { height = value; }
            get { return height; }
        }
    }
}
