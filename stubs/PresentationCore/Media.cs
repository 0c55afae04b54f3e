// Stand-in for WPF's PresentationCore: Color, Colors, SolidColorBrush, ImageSource, BitmapFrame, Visibility.
using System.IO;

namespace System.Windows
{
    public enum Visibility { Visible, Hidden, Collapsed }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public static Color FromRgb(byte r, byte g, byte b) => FromArgb(255, r, g, b);
    }

    public static class Colors
    {
        public static Color DarkRed => Color.FromArgb(255, 0x8B, 0, 0);
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public abstract class ImageSource
    {
        public abstract double Width { get; }
        public abstract double Height { get; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapFrame : ImageSource
    {
        private readonly Drawing.Image _image;
        private BitmapFrame(Drawing.Image image) { _image = image; }
        public static BitmapFrame Create(Stream bitmapStream) => new BitmapFrame(Drawing.Image.FromStream(bitmapStream));
        public override double Width => _image.Width;
        public override double Height => _image.Height;
    }
}
