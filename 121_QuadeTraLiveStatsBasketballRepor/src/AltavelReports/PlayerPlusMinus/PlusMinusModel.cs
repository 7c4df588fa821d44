/*
 * Report model holding the two teams whose player plus-minus figures are shown.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.PlayerPlusMinus
{
    public class PlusMinusModel : ReportModelBase
    {
        public TeamModel Team1 { get; set; }
        public TeamModel Team2 { get; set; }
    }
}
