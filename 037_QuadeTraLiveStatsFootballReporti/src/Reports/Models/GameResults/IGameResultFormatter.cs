namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults
{
    /// <summary>
    /// Gives the line of the box score that states the result and the goalkeepers' decisions.
    /// </summary>
    public interface IGameResultFormatter
    {
        string GetFormattedGameResult();
    }
}
