
/*
 * Holds a report footer's image as a Base64 string.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.ReportFooter
{
    public sealed class ReportFooterModel
    {
        public string ImageBase64 { get; set; }
    }
}
