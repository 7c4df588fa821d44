/*
 * Declares server-side notifications for changed existing games, finished post-game edits by
 * fixture id, and post-game edit errors.
 */
namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames
{
    public interface IExistingGamesHubBroadcaster
    {
        void NotifyGamesUpdated(ExistingGame[] games);

        void NotifyGamesUpdated();

        void NotifyPostGameEditFinished(string fixtureId);

        void NotifyPostGameEditsErrorOccurred(string errorText, string exceptionText);
    }
}
