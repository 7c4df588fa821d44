using System.Globalization;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Eula;
using QuadeTra.LiveStats.Eula.Interfaces;
using QuadeTra.LiveStats.Eula.Models;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.Eula;
using QuadeTra.LiveStats.Hubs.Eula.Models;
using QuadeTra.LiveStats.Hubs.Licensing;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Hubs.Synchronization;
using QuadeTra.LiveStats.License.Client.V1;
using QuadeTra.LiveStats.Licensing.Models;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Licensing.Settings;
using QuadeTra.LiveStats.LocalStorage.SQLite.ApplicationSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.License;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Synchronization.Client.V1;
using QuadeTra.LiveStats.Synchronization.Time;
using Xunit;

namespace Hubs.Tests;

public class HubTests
{
    /// <summary>
    /// A property with an expression body, so every call gets a new correlation id and timestamp.
    /// </summary>
    private static RequestMetadata Metadata => new() { CorrelationId = Guid.NewGuid(), TimeStampUtc = DateTime.UtcNow };

    [Fact]
    public async Task EulaHub_shows_the_bundled_agreement_and_records_accepting_and_rejecting_it()
    {
        await using var host = new HubHost(s =>
        {
            s.AddSingleton<QuadeTra.LiveStats.LocalStorage.ApplicationSettings.IApplicationSettingsRepository, SQLiteApplicationSettingsRepository>();
            // The agreement is read from the test assembly's resource named "eula".
            s.AddSingleton<IDefaultEulaProvider>(new DefaultEulaProvider(typeof(HubTests).Assembly, "eula"));
            // Signing is enabled and the remote EULA is disabled, so only the bundled text is
            // used.
            s.AddSingleton(Options.Create(new EulaConfig("", "", isEulaSigningEnabled: true, isRemoteEulaEnabled: false)));
            s.AddSingleton<IEulaService, EulaService>();
        }, e => e.MapHub<EulaHub>("/hubs/EulaHub"));
        await host.StartAsync();
        // The EULA content is loaded before the client connects, so GetEula has text to return.
        await host.Services.GetRequiredService<IEulaService>().CheckAndUpdateEulaContent();
        await using var client = await host.ConnectAsync("EulaHub");

        var eula = await client.InvokeAsync<EulaContentResultViewModel>("GetEula", Metadata);
        Assert.Equal("<p>Test licence agreement.</p>", eula.EulaContent);
        Assert.True(eula.EulaAgreementRequired);

        await client.InvokeAsync("SignEula", Metadata);
        Assert.False((await client.InvokeAsync<EulaContentResultViewModel>("GetEula", Metadata)).EulaAgreementRequired);

        // Rejecting after signing makes the agreement required again.
        await client.InvokeAsync("RejectEula", Metadata);
        Assert.True((await client.InvokeAsync<EulaContentResultViewModel>("GetEula", Metadata)).EulaAgreementRequired);
    }

    /// <summary>
    /// Registers the licensing services on top of HubHost's SQLite and webapi client; the requests
    /// list collects the path of every /api call.
    /// </summary>
    private static HubHost LicensingHost(List<string> requests) => new(s =>
    {
        s.AddSingleton<QuadeTra.LiveStats.LocalStorage.License.ILicenseRepository, SQLiteLicenseRepository>();
        s.AddSingleton<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository, SQLiteLocalGameRepository>();
        s.AddSingleton<IMachineIdProvider, MachineIdProvider>();
        s.AddSingleton<ILicenseDataProvider, LicenseDataProvider>();
        s.AddSingleton<IDefaultLicenseProvider>(new DefaultLicenseProvider());
        s.AddSingleton(Options.Create(new LicenseConfig(false)));
        s.AddSingleton<IActiveLicenseProvider, ActiveLicenseProvider>();
        s.AddSingleton(Options.Create(new LicenseSettings { SportId = 1, League = "nba", ApplicationId = 3 }));
        s.AddSingleton<ILicenseClient>(c => new LicenseClient(c.GetRequiredService<QuadeTra.LiveStats.Webapi.Client.IWebapiClient>()));
        s.AddSingleton<IImageClient, ImageClient>();
        s.AddSingleton<ILicenseDataService, LicenseDataService>();
    }, e =>
    {
        e.MapHub<LicensingHub>("/hubs/LicensingHub");
        // The licence server stand-in refuses every request.
        e.Map("/api/{**path}", (HttpContext c) =>
        {
            // Requests are served on server threads, so the shared list is locked.
            lock (requests) requests.Add(c.Request.Path);
            return Results.StatusCode((int)HttpStatusCode.Forbidden);
        });
    });

    [Fact]
    public async Task LicensingHub_adds_no_license_that_the_licence_server_refuses()
    {
        var requests = new List<string>();
        await using var host = LicensingHost(requests);
        await host.StartAsync();
        await using var client = await host.ConnectAsync("LicensingHub");

        // The failed licence lookup reaches the client as a HubException.
        var error = await Assert.ThrowsAsync<HubException>(() => client.InvokeAsync("AddLicense", Metadata, "KEY-1"));

        Assert.Contains("Cannot get a license with the provided key", error.Message);
        // The refused call was the licence data request.
        Assert.Contains("/api/v1/license/data", requests);
        // After the refusal there are no stored licences and no active one.
        Assert.Empty(await client.InvokeAsync<LicenseBaseInfo[]>("GetAll", Metadata));
        Assert.Null(await client.InvokeAsync<LicenseDetailedInfo>("GetActiveLicense", Metadata));
    }

    [Fact]
    public async Task LicensingHub_keeps_the_active_personal_license_from_being_deleted()
    {
        await using var host = LicensingHost(new List<string>());
        await host.StartAsync();
        await using var client = await host.ConnectAsync("LicensingHub");

        await client.InvokeAsync("UsePersonalLicense", Metadata);
        // Choosing the personal licence twice still leaves a single licence stored.
        await client.InvokeAsync("UsePersonalLicense", Metadata);
        var personal = Assert.Single(await client.InvokeAsync<LicenseBaseInfo[]>("GetAll", Metadata));
        var active = await client.InvokeAsync<LicenseDetailedInfo>("GetActiveLicense", Metadata);

        Assert.True(personal.IsPersonal);
        Assert.Equal(personal.Key, active.Key);
        // The default personal licence enables no option, so the inverted location switches stay required.
        Assert.True(active.LicenseOptions.TurnoverLocationRequired);
        Assert.False(active.LicenseOptions.IsTradingFeatureSetEnabled);
        // Deleting the licence that is currently active is refused.
        var error = await Assert.ThrowsAsync<HubException>(() => client.InvokeAsync("DeleteLicense", Metadata, personal.Key));
        Assert.Contains("Couldn't delete an active license", error.Message);
        // Activating a key that is not stored is refused.
        error = await Assert.ThrowsAsync<HubException>(() => client.InvokeAsync("SetActiveLicense", Metadata, "UNKNOWN"));
        Assert.Contains("License with specified key was not found", error.Message);
    }

    [Fact]
    public async Task SynchronizationHub_serves_and_pushes_the_time_synchronized_with_the_webapi()
    {
        var skew = TimeSpan.FromHours(1);
        await using var host = new HubHost(s =>
        {
            s.AddSingleton<ITimeSynchronizer>(c => new WebapiTimeSynchronizer(
                new SynchronizationClient(c.GetRequiredService<QuadeTra.LiveStats.Webapi.Client.IWebapiClient>()),
                NullLogger<WebapiTimeSynchronizer>.Instance, 30));
            // One SynchronizedTimeProvider instance is registered and then exposed as both
            // TimeProvider and ISynchronizedTimeProvider.
            s.AddSingleton(c => new SynchronizedTimeProvider(c.GetRequiredService<ITimeSynchronizer>(), null, TimeSpan.FromSeconds(1),
                NullLogger<SynchronizedTimeProvider>.Instance));
            s.AddSingleton<TimeProvider>(c => c.GetRequiredService<SynchronizedTimeProvider>());
            s.AddSingleton<ISynchronizedTimeProvider>(c => c.GetRequiredService<SynchronizedTimeProvider>());
            s.AddSingleton<SynchronizationHubBroadcaster>();
        }, e =>
        {
            e.MapHub<SynchronizationHub>("/hubs/SynchronizationHub");
            // Token endpoint for the webapi client's authentication.
            e.MapPost("/api/v1/authentication/token", () => Results.Json(new { access_token = "token-1", expires_in = 3600, token_type = "Bearer" }));
            e.MapGet("/api/v1/synchronization/time", () => Results.Json(DateTimeOffset.UtcNow + skew));
        });
        await host.StartAsync();
        // Resolving the broadcaster only creates the singleton, so it exists before the
        // synchronization below runs.
        host.Services.GetRequiredService<SynchronizationHubBroadcaster>();
        await using var client = await host.ConnectAsync("SynchronizationHub");
        var pushed = new TaskCompletionSource<string>();
        // The handler is registered before synchronizing so the push cannot be missed.
        client.On<string>("OnDateTimeUtcNowUpdated", t => pushed.TrySetResult(t));

        await host.Services.GetRequiredService<ITimeSynchronizer>().SynchronizeAsync();

        // Waits up to 10 seconds for the pushed time.
        var push = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10));
        var served = await client.InvokeAsync<string>("GetUtcTime");
        foreach (var time in new[] { push, served })
        {
            Assert.EndsWith("Z", time);
            // Both times must be UTC strings with seven fractional digits, and each must lie
            // within five seconds of now plus one hour.
            var parsed = DateTime.ParseExact(time, "yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            Assert.InRange(parsed - DateTime.UtcNow, skew - TimeSpan.FromSeconds(5), skew + TimeSpan.FromSeconds(5));
        }
    }
}
