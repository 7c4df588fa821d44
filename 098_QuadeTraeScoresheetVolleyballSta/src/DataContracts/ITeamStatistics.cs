/*
 * Gives competition and conference win-loss records one shared shape.
 */
namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    public interface ITeamStatistics
    {
        int? Wins { get; set; }
        int? Losses { get; set; }
    }
}
