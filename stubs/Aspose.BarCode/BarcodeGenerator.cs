// Stand-in for Aspose.BarCode.Generation (PDF417 only), written from the callers in the barcode plugin:
// it hands the code text on to ZXing.Net and returns the symbol as an image that can be saved.
using System.Drawing.Imaging;
using System.Text;
using SkiaSharp;
using ZXing;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

namespace Aspose.BarCode.Generation
{
    public enum EncodeTypes { Pdf417 }

    public enum Pdf417ErrorLevel { Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8 }

    public enum CodeLocation { Below, Above, None }

    public class Pdf417Parameters
    {
        public Pdf417ErrorLevel Pdf417ErrorLevel { get; set; } = Pdf417ErrorLevel.Level2;
        public Encoding CodeTextEncoding { get; set; } = Encoding.UTF8;
        /// <summary>Data columns; 0 lets the encoder choose.</summary>
        public int Columns { get; set; }
    }

    public class CodeTextParameters
    {
        public CodeLocation Location { get; set; } = CodeLocation.Below;
    }

    public class BarcodeParameters
    {
        public Pdf417Parameters Pdf417 { get; } = new Pdf417Parameters();
        public CodeTextParameters CodeTextParameters { get; } = new CodeTextParameters();
    }

    public class BaseGenerationParameters
    {
        public BarcodeParameters Barcode { get; } = new BarcodeParameters();
    }

    public class BarcodeGenerator
    {
        /// <summary>Pixels per module, so the bars survive lossy formats such as JPEG.</summary>
        private const int Scale = 2;

        private readonly string codeText;

        public BarcodeGenerator(EncodeTypes encodeType, string codeText)
        {
            this.codeText = codeText;
        }

        public BaseGenerationParameters Parameters { get; } = new BaseGenerationParameters();

        /// <summary>Encodes the code text (bytes in CodeTextEncoding) as a PDF417 symbol without text.</summary>
        public Image GenerateBarCodeImage()
        {
            Pdf417Parameters p = Parameters.Barcode.Pdf417;
            var options = new PDF417EncodingOptions
            {
                ErrorCorrection = (PDF417ErrorCorrectionLevel)(int)p.Pdf417ErrorLevel,
                Compaction = Compaction.BYTE,
                CharacterSet = p.CodeTextEncoding.WebName,
                DisableECI = true,
                Margin = 10,
            };
            if (p.Columns > 0)
                options.Dimensions = new Dimensions(p.Columns, p.Columns, 3, 90);
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.PDF_417, Options = options };
            ZXing.Rendering.PixelData pixels = writer.Write(codeText);

            var bitmap = new SKBitmap(pixels.Width * Scale, pixels.Height * Scale, SKColorType.Bgra8888, SKAlphaType.Opaque);
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    int i = ((y / Scale) * pixels.Width + x / Scale) * 4;
                    bitmap.SetPixel(x, y, new SKColor(pixels.Pixels[i + 2], pixels.Pixels[i + 1], pixels.Pixels[i]));
                }
            return new Image(bitmap);
        }
    }

    /// <summary>A generated barcode picture.</summary>
    public class Image
    {
        private readonly SKBitmap bitmap;

        internal Image(SKBitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public int Width => bitmap.Width;
        public int Height => bitmap.Height;

        /// <summary>Saves in the format the file extension names (jpg/jpeg, bmp, gif, else PNG).</summary>
        public void Save(string filename)
        {
            string ext = Path.GetExtension(filename).TrimStart('.').ToLowerInvariant();
            Save(filename, ext == "jpg" || ext == "jpeg" ? ImageFormat.Jpeg : ext == "bmp" ? ImageFormat.Bmp : ext == "gif" ? ImageFormat.Gif : ImageFormat.Png);
        }

        public void Save(string filename, ImageFormat format)
        {
            using (FileStream stream = File.Create(filename))
                Save(stream, format);
        }

        public void Save(Stream stream, ImageFormat format)
        {
            // Skia has no BMP/GIF encoder: those are written as PNG, which every reader of the files accepts.
            SKEncodedImageFormat f = format == ImageFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png;
            bitmap.Encode(stream, f, 100);
        }
    }
}
