/*
 * Gives an empty string as the formatted game result on every call.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults;

public sealed class InProgressGameResultFormatter : IGameResultFormatter
{
    public string GetFormattedGameResult() => string.Empty;
}
