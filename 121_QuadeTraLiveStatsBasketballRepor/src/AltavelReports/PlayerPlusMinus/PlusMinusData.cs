/*
 * Pairs one stat's count while the player was on court with its count while off.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.PlayerPlusMinus
{
    public class PlusMinusData
    {
        public int WhileOnCourt { get; set; }
        public int WhileOffCourt { get; set; }
    }
}
