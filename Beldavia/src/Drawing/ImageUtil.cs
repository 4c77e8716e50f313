using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Beldavia.Drawing
{
    /// <summary>
    /// Colour parsing and image resizing.
    /// </summary>
    public static class ImageUtil
    {
        private static readonly Regex RgbPattern = new Regex(
            @"^rgba?\(\s*(\d{1,3})\s*,\s*(\d{1,3})\s*,\s*(\d{1,3})\s*(?:,\s*([0-9]*\.?[0-9]+)\s*)?\)$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Reads a colour from a name ("Red", "Transparent"), a hex value ("#RGB", "#RRGGBB",
        /// "#AARRGGBB", as written by <see cref="ColorToArgbString"/>) or CSS notation
        /// ("RGB(r,g,b)", "RGBA(r,g,b,alpha)" with alpha from 0 to 1). Text that is none of these
        /// gives <see cref="Color.Empty"/>, whose alpha is 0.
        /// </summary>
        public static Color ParseColor(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Color.Empty;
            }
            string s = value.Trim();
            if (s.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = s.Substring(1);
                uint n;
                if (!uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out n))
                {
                    return Color.Empty;
                }
                switch (hex.Length)
                {
                    case 3:
                        return Color.FromArgb((int)((n >> 8) & 0xF) * 17, (int)((n >> 4) & 0xF) * 17, (int)(n & 0xF) * 17);
                    case 6:
                        return Color.FromArgb(255, Color.FromArgb((int)n));
                    case 8:
                        return Color.FromArgb(unchecked((int)n));
                    default:
                        return Color.Empty;
                }
            }
            Match m = RgbPattern.Match(s);
            if (m.Success)
            {
                int r = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                int g = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                int b = int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                if (r > 255 || g > 255 || b > 255)
                {
                    return Color.Empty;
                }
                int a = 255;
                if (m.Groups[4].Success)
                {
                    double alpha = double.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture);
                    a = (int)Math.Round(Math.Min(1.0, alpha) * 255);
                }
                return Color.FromArgb(a, r, g, b);
            }
            Color named = Color.FromName(s);
            return named.IsKnownColor ? named : Color.Empty;
        }

        /// <summary>
        /// The colour as "#AARRGGBB", alpha included; <see cref="ParseColor"/> reads it back.
        /// </summary>
        public static string ColorToArgbString(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Returns a new image (the caller disposes it) of <paramref name="src"/> resized to
        /// <paramref name="width"/> x <paramref name="height"/>. A dimension of 0 or less is taken
        /// from the other one in the source's proportions; with both missing the size stays. With
        /// <paramref name="keepProportions"/> the image is scaled to fit inside the given box
        /// without distortion, so one side may come out smaller than asked.
        /// </summary>
        public static Image ResizeImage(Image src, int width, int height, bool keepProportions)
        {
            int w = width, h = height;
            if (w <= 0 && h <= 0)
            {
                w = src.Width;
                h = src.Height;
            }
            else if (w <= 0)
            {
                w = (int)Math.Round((double)src.Width * h / src.Height);
            }
            else if (h <= 0)
            {
                h = (int)Math.Round((double)src.Height * w / src.Width);
            }
            else if (keepProportions)
            {
                double scale = Math.Min((double)w / src.Width, (double)h / src.Height);
                w = (int)Math.Round(src.Width * scale);
                h = (int)Math.Round(src.Height * scale);
            }
            var result = new Bitmap(Math.Max(1, w), Math.Max(1, h), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(src, new Rectangle(0, 0, result.Width, result.Height));
            }
            return result;
        }
    }
}
