/*
 * Holds the logo, watermark flag and base64 font for the scoresheet header template.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;

public sealed class ScoresheetHeaderModel : ReportModelBase
{
    public required string? LogoImage { get; init; }

    public required bool IncludeUnofficialResultsWatermark { get; init; }

    public required string FontBase64 { get; init; }
}
