/*
 * One statistic split into on-court and off-court counts for a player.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus
{
    public class PlusMinusData
    {
        public int WhileOnCourt { get; set; }
        public int WhileOffCourt { get; set; }
    }
}
