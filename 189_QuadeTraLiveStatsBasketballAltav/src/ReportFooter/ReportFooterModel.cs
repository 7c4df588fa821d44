/*
 * Holds a report footer image as a Base64 string.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportFooter
{
    public class ReportFooterModel
    {
        public string ImageBase64 { get; set; }
    }
}
