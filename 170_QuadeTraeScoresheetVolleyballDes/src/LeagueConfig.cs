/*
 * Holds a league name as a settable string and has no behaviour of its own.
 */
namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows
{
    public class LeagueConfig
    {
        public string League { get; set; }
    }
}
