/*
 * An empty abstract base that lets PeriodPlayByPlay.Plays hold both Play and CurrentPlayScore
 * items.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public abstract class PlayBase
    {
        protected PlayBase()
        {
        }
    }
}
