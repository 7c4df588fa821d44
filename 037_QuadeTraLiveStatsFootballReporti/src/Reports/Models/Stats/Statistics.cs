/*
 * Season figures for a player, read through Player.CompetitionStatistics: goals, plus wins, draws
 * and losses both overall and as goalkeeper.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats
{
    public sealed class Statistics
    {
        public int Goals { get; init; }
        public int Wins { get; set; }
        public int Draws { get; set; }
        public int Losses { get; set; }
        public int LossesAsGk { get; init; }
        public int DrawsAsGk { get; init; }
        public int WinsAsGk { get; init; }
    }
}
