/*
 * Footer data: an optional Base64 image string and an optional maximum-height value, both text.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportFooter
{
    public class ReportFooterModel
    {
        public string? ImageBase64 { get; set; }

        public string? QuadeTraLogoMaxHeightValue { get; set; }
    }
}
