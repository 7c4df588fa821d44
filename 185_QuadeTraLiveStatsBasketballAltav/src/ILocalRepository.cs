using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage
{
    /// <summary>
    /// The local store as a whole: every repository of this part behind one interface.
    /// </summary>
    public interface ILocalRepository :
        ILocalGamesRepository,
        IApplicationSettingsRepository,
        ILicenseRepository,
        IPrintSettingsRepository,
        ITvFeedSettingsRepository,
        IFixturePublishStatusRepository
    {
    }
}
