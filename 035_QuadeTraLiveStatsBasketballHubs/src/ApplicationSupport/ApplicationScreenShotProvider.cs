/*
 * Captures the screen into a bitmap sized from the screen width and height reported by the system
 * information provider. It then encodes the bitmap as JPEG and returns it as a base64 data URI
 * string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public class ApplicationScreenShotProvider : IApplicationScreenShotProvider
    {
        private const int ScreenXPosition = 0;
        private const int ScreenYPosition = 0;
        private const int DestinationXPosition = 0;
        private const int DestinationYPosition = 0;
        private readonly ISystemInformationProvider _systemInformationProvider;

        public ApplicationScreenShotProvider(ISystemInformationProvider systemInformationProvider)
        {
            _systemInformationProvider = systemInformationProvider;
        }

        public string GetBase64ScreenShot()
        {
            var systemInformation = _systemInformationProvider.GetSystemInformation();
            var image = new Bitmap(systemInformation.ScreenWidthPx, systemInformation.ScreenHeightPx);
            using var graphics = Graphics.FromImage(image);
            // Copies a width-by-height block starting at the screen's origin (0,0) into the
            // bitmap's origin, so the bitmap is filled exactly.
            graphics.CopyFromScreen(
                ScreenXPosition,
                ScreenYPosition,
                DestinationXPosition,
                DestinationYPosition,
                new Size(systemInformation.ScreenWidthPx, systemInformation.ScreenHeightPx));

            return GetBase64ScreenImage(image, ImageFormat.Jpeg);
        }

        private static string GetBase64ScreenImage(Image image, ImageFormat format)
        {
            using var memoryStream = new MemoryStream();
            image.Save(memoryStream, format);
            // The prefix uses the lower-cased format name; for Jpeg this yields
            // "data:image/jpeg;base64," followed by the encoded bytes.
            return "data:image/" + format.ToString().ToLower() + ";base64," +
                   Convert.ToBase64String(memoryStream.ToArray());
        }
    }
}
