/*
 * Runs LicenseService against real LiteDB repositories for licenses and local games. Both database
 * files live in a fresh temporary folder that Dispose deletes. The licensing client, the license
 * deserializer and the machine id provider are RecordedSet.Nothing proxies that return defaults.
 * The notifier is a Notified proxy that records each notification's method name and first
 * argument. The tests can therefore check both what the service stored and what it announced.
 */
using System.Reflection;
using QuadeTra.eScoresheet.Volleyball.Licensing.Models;
using QuadeTra.eScoresheet.Volleyball.Licensing.Notifiers;
using QuadeTra.eScoresheet.Volleyball.Licensing.Services;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.License;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Licensing.Clients;
using QuadeTra.LiveStats.Licensing.DataContracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames;
using Xunit;
using License = QuadeTra.eScoresheet.Volleyball.Licensing.Models.License;

namespace Volleyball.Tests;

public sealed class LicensingTests : IDisposable
{
    /// <summary>
    /// CreateTempSubdirectory makes a new uniquely named folder for each test instance, so tests
    /// never share database files.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("vb-licensing").FullName;
    private readonly LicenseRepository _licenses;
    private readonly LiteDBLocalGameRepository<LocalGame> _games;
    private readonly ILicenseNotifier _notifier = DispatchProxy.Create<ILicenseNotifier, Notified>();
    private readonly LicenseService _service;

    public LicensingTests()
    {
        _licenses = new LicenseRepository(Path.Combine(_folder, "licenses.db"));
        _games = new LiteDBLocalGameRepository<LocalGame>(Path.Combine(_folder, "games.db"));
        // The licensing server stand-in knows no key, so every fetch is refused.
        _service = new LicenseService(_licenses, _games, RecordedSet.Nothing.Of<ILicensingClient>(),
            RecordedSet.Nothing.Of<ILicenseDeserializer<LicenseBase>>(), _notifier, RecordedSet.Nothing.Of<IMachineIdProvider>());
    }

    /// <summary>
    /// The recursive delete removes both database files together with the folder.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>Test helper: records the notifications with their argument.</summary>
    public class Notified : DispatchProxy
    {
        public List<(string Name, object Argument)> Calls { get; } = [];

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Keeps only the first argument of each notification, and the proxy returns null for
            // every call.
            Calls.Add((method.Name, args[0]));
            return null;
        }
    }

    /// <summary>
    /// Casts the notifier proxy back through object to reach its list of recorded calls.
    /// </summary>
    private List<(string Name, object Argument)> Calls => ((Notified)(object)_notifier).Calls;

    [Fact]
    public void Stored_licences_list_only_the_matches_not_yet_on_this_machine_with_the_court_from_the_venue()
    {
        // The license data lists two matches. m1 is in "Arena (Court 1)" and m2 is in "Main Hall
        // (Court 2) (East)".
        _licenses.Store(new LicenseEntity
        {
            Key = "K1", IsActive = true,
            Data = "{\"licenseCode\":\"K1\",\"name\":\"Tour\",\"matches\":[{\"streamKey\":\"m1\",\"venueName\":\"Arena (Court 1)\"},{\"streamKey\":\"m2\",\"venueName\":\"Main Hall (Court 2) (East)\"}]}"
        });
        // A local game with fixture id m1 marks that match as already on this machine.
        _games.Store(new LocalGame { FixtureId = "m1" });

        _service.GetAllLicenses();

        var (name, argument) = Assert.Single(Calls);
        var license = Assert.Single((List<License>)argument);
        var match = Assert.Single(license.Matches);
        // Expects one NotifyAllLicensesGot call carrying license K1, active, with only m2 left.
        // Its court is "Court 2", taken from the first bracketed part of the venue rather than
        // "East".
        Assert.Equal(("NotifyAllLicensesGot", "K1", true, "m2", "Court 2"), (name, license.LicenseCode, license.IsActive, match.StreamKey, match.Court));
    }

    [Fact]
    public async Task A_key_the_licensing_server_refuses_is_neither_stored_nor_activated()
    {
        // The client proxy returns defaults, so key K2 is unknown. Adding it and activating it
        // both throw KeyNotFoundException.
        await Assert.ThrowsAsync<KeyNotFoundException>(() => _service.AddLicense("K2"));
        await Assert.ThrowsAsync<KeyNotFoundException>(() => _service.SetActiveLicense("K2"));

        // After the refusals nothing was stored and no notification was sent.
        Assert.Empty(_licenses.GetAll());
        Assert.Empty(Calls);
    }
}
