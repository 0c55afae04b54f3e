/*
 * Holds process-wide static settings: four WPF colors, a name and a shared user-info string. It
 * converts colors between System.Drawing and WPF by copying the alpha, red, green and blue bytes
 * unchanged, so a round trip loses nothing.
 */
using System.Web;

namespace UDTalk_NetworkLibrary
{
    public class UDTalk_NetworkLib
    {
        public static System.Windows.Media.Color SelectingBackgroundColor;
        public static System.Windows.Media.Color BackgroundColor;
        public static System.Windows.Media.Color ForegroundColor;
        public static System.Windows.Media.Color EditingColor;

        public static string Name;
        public static string SharingUserInfo;

        public static System.Windows.Media.Color Color_Draw2Media(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static System.Drawing.Color Color_Media2Draw(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

}
