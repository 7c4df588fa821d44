/*
 * Carries what a report header shows: the logo image, report type and display name, generation
 * time, and game details. The image can be replaced after creation, while the other fields are
 * init-only.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.ReportHeader;

public class ReportHeaderModel
{
    public required ImageInfo ImageBase64 { get; set; }
    public required ReportType ReportType { get; init; }
    public required string ReportTypeName { get; init; }
    public required DateTime ReportGenerationDate { get; init; }
    public required GameDetails GameDetails { get; init; }
}
