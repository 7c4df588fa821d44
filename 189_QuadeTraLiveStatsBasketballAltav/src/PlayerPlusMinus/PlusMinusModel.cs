/*
 * Report model carrying both teams' plus-minus player rows to the template.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    public class PlusMinusModel : ReportModelBase
    {
        public TeamModel Team1 { get; set; }

        public TeamModel Team2 { get; set; }
    }
}
