/*
 * Team stat totals split by a player's on-court and off-court time.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    public class PlusMinusData
    {
        public int WhileOnCourt { get; set; }
        public int WhileOffCourt { get; set; }
    }
}
