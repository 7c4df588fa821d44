/*
 * Lets win, loss and draw counts be read the same way from competition or conference statistics.
 */
namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
    public interface ITeamStatistics
    {
        int? Wins { get; set; }

        int? Losses { get; set; }

        int? Draws { get; set; }
    }
}
