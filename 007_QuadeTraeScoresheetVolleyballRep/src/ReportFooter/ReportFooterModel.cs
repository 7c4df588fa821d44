/*
 * Holds the image that a report footer shows.
 */
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.ReportFooter;

public class ReportFooterModel
{
    public required ImageInfo ImageBase64 { get; init; }
}
