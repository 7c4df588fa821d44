using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Converts an <see cref="Image"/> to a base64 png data URL (for insertion into HTML/CSS for example).
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <returns>The base64 png data URL.</returns>
        public static string ToPngBase64(this Image image)
        {
            return ToBase64(image, ImageFormat.Png);
        }

        /// <summary>
        /// Converts an <see cref="Image"/> to a base64 jpeg data URL (for insertion into HTML/CSS for example).
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <returns>The base64 jpeg data URL.</returns>
        public static string ToJpegBase64(this Image image)
        {
            return ToBase64(image, ImageFormat.Jpeg);
        }

        private static string ToBase64(Image image, ImageFormat format)
        {
            // The whole image is encoded into memory before conversion, so large images cost their
            // full encoded size plus the base64 text, about four thirds as large.
            using var memoryStream = new MemoryStream();
            image.Save(memoryStream, format);

            string imageAsBase64 = Convert.ToBase64String(memoryStream.ToArray());

            // The MIME subtype comes from the format's name in lower case, so Png gives
            // "data:image/png;base64," followed by the encoded bytes.
            return "data:image/" + format.ToString().ToLower() + ";base64," + imageAsBase64;
        }
    }
}
