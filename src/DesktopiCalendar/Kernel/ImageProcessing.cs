using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DesktopiCalendar.Kernel
{
    public class ImageProcessing
    {
        //皮肤颜色 "$AARRGGBB"
        public static Color TransformStringToColor(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return Color.Empty;
            }
            // Eight hex digits can exceed int.MaxValue; HexNumber then yields a negative int whose
            // bits are still AARRGGBB, so "$FF0080C0" gives alpha 255.
            return Color.FromArgb(int.Parse(str.TrimStart('$', '#'), NumberStyles.HexNumber));
        }

        public static string WriteHexString(byte a, byte r, byte g, byte b)
        {
            return a.ToString("X2") + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
        }

        //读入图片而不锁定文件
        public static Image LoadImage(string file)
        {
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
            using (Image image = Image.FromStream(ms))
            {
                // Copy into a new Bitmap because an image from Image.FromStream needs its stream
                // open; the copy outlives both usings and the file stays unlocked.
                return new Bitmap(image);
            }
        }
    }
}
