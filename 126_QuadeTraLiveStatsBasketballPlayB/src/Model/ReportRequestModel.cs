/*
 * Carries the parameters of a report request: fixture id, an optional language, the person-name
 * format and the match time range.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

public class ReportRequestModel
{
    public string FixtureId { get; set; }

    public LanguageDto? Language { get; set; }

    public NamesFormat PersonNameFormat { get; set; }

    public MatchTimeRange TimeRange { get; set; }
}
