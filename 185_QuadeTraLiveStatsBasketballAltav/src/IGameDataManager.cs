/*
 * Combines the local storage repositories into one contract and adds test game operations: copy a
 * fixture into a test game, recognise a test game id, map it back to its source fixture, and
 * delete either kind of game.
 */
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage
{
    public interface IGameDataManager :
        ILocalRepository,
        ILocalGamesRepository,
        IApplicationSettingsRepository,
        ILicenseRepository,
        IPrintSettingsRepository,
        ITvFeedSettingsRepository,
        IFixturePublishStatusRepository
    {
        /// <summary>
        /// Returns the new test game's fixture id.
        /// </summary>
        string CreateTestGame(string fromFixtureId);

        bool IsTestGame(string fixtureId);

        string GetOriginalFixtureId(string fixtureId);

        void DeleteGame(string fixtureId);
    }
}
