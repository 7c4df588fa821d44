/*
 * Resolves the active license into a LicenseDetailedResult. The locally stored license is read
 * first. If there is none, an empty result comes back. A personal license is built in memory by
 * DefaultLicenseProvider. Any other license is fetched through the licensing client and combined
 * with two extra inputs: the fixture ids of every locally stored game, and the TV-feed override
 * flag from fixture configuration.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
  public class ActiveLicenseProvider : IActiveLicenseProvider
  {
    private readonly ILicensingClient _licensingClient;
    private readonly ILicenseRepository _licenseRepository;
    private readonly ILocalGamesRepository _localGamesRepository;
    private readonly FixtureConfiguration _fixtureConfiguration;

    public ActiveLicenseProvider(ILicensingClient licensingClient, ILicenseRepository licenseRepository,
      ILocalGamesRepository localGamesRepository, FixtureConfiguration fixtureConfiguration)
    {
      _licensingClient = licensingClient;
      _licenseRepository = licenseRepository;
      _localGamesRepository = localGamesRepository;
      _fixtureConfiguration = fixtureConfiguration;
    }

    public LicenseDetailedResult GetActiveLicense()
    {
      var licenseEntity = _licenseRepository.GetActiveLicense();
      // With no stored license, an empty result with no Data is returned rather than null.
      if (licenseEntity == null)
      {
        return new LicenseDetailedResult();
      }

      // Personal licenses never touch the licensing client or the local games repository.
      if (licenseEntity.IsPersonal)
      {
        return new LicenseDetailedResult
        {
          Data = DefaultLicenseProvider.CreatePersonalLicense(licenseEntity.LicenseKey)
        };
      }

      var license = _licensingClient.GetLicense(licenseEntity.LicenseKey, licenseEntity.LicenseData);
      // Fixture ids of all locally stored games, in repository order, are passed to
      // LicenseDetailedInfo.
      var licensedGames = _localGamesRepository.GetAllGames()
        .Select(m => m.FixtureId).ToArray();

      var licenseResult = new LicenseDetailedResult
      {
        Data = new LicenseDetailedInfo(license, _fixtureConfiguration.OnLicensingOverrideTvFeedToEnabled, licensedGames)
      };

      return licenseResult;
    }
  }
}
