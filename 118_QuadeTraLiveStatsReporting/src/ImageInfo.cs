/*
 * Holds an image as a format name plus encoded text for embedding in report HTML.
 * ReportingDefaultImageProvider fills Base64 with the "data:image/png;base64," prefix already in
 * front, so the value can serve directly as an image source.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public sealed class ImageInfo
    {
        public string Base64 { get; set; }
        public string Format { get; set; }

        public ImageInfo(string format, string base64)
        {
            // The constructor takes the format first and Base64 second, the reverse of the
            // property order.
            Format = format;
            Base64 = base64;
        }
    }
}
