/*
 * Supplies "image/png" as the MIME type for default report images.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    public static partial class DefaultReportImages
    {
        public static string Type => "image/png";
    }
}
