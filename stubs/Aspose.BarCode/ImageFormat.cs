// Stand-in for the image format names of System.Drawing.Imaging that the barcode callers pass and put into
// file names (GDI+ from System.Drawing.Common does not run on Linux), written from the callers.
namespace System.Drawing.Imaging
{
    public sealed class ImageFormat
    {
        private readonly string name;

        private ImageFormat(string name)
        {
            this.name = name;
        }

        public static ImageFormat Jpeg { get; } = new ImageFormat("Jpeg");
        public static ImageFormat Png { get; } = new ImageFormat("Png");
        public static ImageFormat Bmp { get; } = new ImageFormat("Bmp");
        public static ImageFormat Gif { get; } = new ImageFormat("Gif");

        public override string ToString() => name;
    }
}
