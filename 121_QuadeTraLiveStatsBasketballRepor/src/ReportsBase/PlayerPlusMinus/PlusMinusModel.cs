/*
 * Render model for the plus-minus template, carrying both teams in display order, stronger first.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus
{
    public class PlusMinusModel : ReportModelBase
    {
        public TeamModel Team1 { get; set; } = null!;
        public TeamModel Team2 { get; set; } = null!;
    }
}
