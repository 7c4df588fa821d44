/*
 * Holds the header and footer images for reports plus the default print settings; all three must
 * be set when the object is created.
 */
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public sealed class ReportSettings
{
    public required ImageInfo ReportsHeader { get; set; }

    public required ImageInfo ReportsFooter { get; set; }

    public required PrintSettings DefaultPrintSettings { get; set; }
}
