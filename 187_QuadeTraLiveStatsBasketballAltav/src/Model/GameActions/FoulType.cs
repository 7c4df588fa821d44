/*
 * Classifies fouls by who committed them and whether shooting is involved; None comes first, so it
 * is the default.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum FoulType
    {
        None,
        Shooting,
        NonShooting,
        Technical,
        Offensive,
        Unsportsmanlike,
        UnsportsmanlikeShooting,
        Disqualifying,
        DisqualifyingShooting,
        BenchTechnical,
        CoachTechnical,
        CoachDisqualifying
    }
}
