/*
 * Tests the desktop base code that runs without the Windows shell: command-line parsing, and a
 * full startup on a web host. The startup test builds the Autofac container, resolves every hub,
 * broadcaster and report service, and renders a report header. Each test gets its own temporary
 * profile directory, which TestEnvironment uses for its databases; Dispose deletes the directory
 * afterwards. ShellStartup extends StartupBase in two ways: league settings come from inline JSON
 * that points the web API at port 9 on loopback, and a reporting module with RazorTemplateCompiler
 * is registered. The host listens on a loopback port that the operating system chooses.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.eScoresheet.Volleyball.DesktopBase;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.eScoresheet.Volleyball.Hubs.Games;
using QuadeTra.eScoresheet.Volleyball.Hubs.GameActions;
using QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream;
using QuadeTra.eScoresheet.Volleyball.Hubs.Licensing;
using QuadeTra.eScoresheet.Volleyball.Hubs.Reporting;
using QuadeTra.eScoresheet.Volleyball.Hubs.RemoteDataStore;
using QuadeTra.LiveStats.Configuration;
using Autofac;
using RazorLight;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.eScoresheet.Volleyball.Reporting.ReportHeader;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.LiveStats.Reporting;
using System.Net;
using Microsoft.AspNetCore.Hosting;
using QuadeTra.LiveStats.Configuration.System;
using SecretsProvider = QuadeTra.LiveStats.DesktopBase.SecretsProvider;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.DependencyRegistrations;
using Xunit;
using StartupBase = QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.StartupBase;

namespace VolleyballDesktop.Tests;

public sealed class DesktopBaseTests : IDisposable
{
    /// <summary>
    /// Each test instance creates a unique temporary directory, and Dispose removes it with
    /// everything in it.
    /// </summary>
    private readonly string _profile = Directory.CreateTempSubdirectory("vb-desktop").FullName;

    [Fact]
    public void Command_line_gives_environment_league_and_profile_and_the_switch_argument_parses_back()
    {
        // The assertions show the meaning of each flag: "-c" sets ChangingEnvironment, "--env" and
        // "-e" choose the environment, "-l" the league and "-f" the profile path. Mixing long and
        // short forms checks that both parse.
        var options = CommandLineOptions.FromCommandLineArguments(["-c", "--env", "uat", "-l", "altavan", "-f", "/p"]);

        Assert.True(options.ChangingEnvironment);
        Assert.Equal(EnvironmentType.Uat, options.GetEnvironmentType());
        Assert.Equal(VolleyballLeague.Altavan, options.GetVolleyballLeague());
        Assert.Equal("/p", options.ProfilePath);
        // Round trip: for each environment type, the argument string from GetEnvironmentTypeArg
        // must parse back to the same type.
        foreach (var type in new[] { EnvironmentType.Production, EnvironmentType.Uat, EnvironmentType.Test })
            Assert.Equal(type, CommandLineOptions.FromCommandLineArguments(["-e", CommandLineOptions.GetEnvironmentTypeArg(type)]).GetEnvironmentType());
    }

    [Fact]
    public void Unknown_values_fall_back_or_throw()
    {
        // With no arguments, the environment comes back as null, but the league getter throws
        // instead of falling back to a default.
        var none = CommandLineOptions.FromCommandLineArguments([]);
        Assert.Null(none.GetEnvironmentType());
        Assert.Throws<ArgumentOutOfRangeException>(() => none.GetVolleyballLeague());
        // The plain name "Test" parses to null, so an environment is only recognized in the form
        // GetEnvironmentTypeArg produces.
        Assert.Null(CommandLineOptions.FromCommandLineArguments(["-e", "Test"]).GetEnvironmentType());
        // An unknown option makes FromCommandLineArguments throw. Assert.Throws matches the exact
        // type Exception, so a subclass would fail the test.
        Assert.Throws<Exception>(() => CommandLineOptions.FromCommandLineArguments(["--nonsense"]));
    }

    /// <summary>
    /// 170's own Startup and ReportingRegistrationModule can't run here: they are built into the WPF shell's
    /// assembly (net10.0-windows with WPF, whose desktop runtime Linux lacks), and the startup registers the running
    /// WPF Application and the auto-updater's windows, starts CefSharp and follows Windows power events. So the test
    /// runs what lies below them: 171's StartupBase (configured and started on a web host) with the reporting module
    /// base 170's module derives from, 172's ReportingRegistrationModuleBase.
    /// </summary>
    [Fact]
    public async Task The_startup_builds_the_container_and_starts_the_game_host_aggregators_and_broadcasters_with_every_hub_it_maps()
    {
        var environment = new TestEnvironment(_profile);
        environment.Use();
        // The only CORS origin allowed is the loopback address.
        using var startup = new ShellStartup(environment, _profile, new ServerConfig { Cors = ["http://127.0.0.1"] });

        // Port 0 lets the operating system pick a free port, so test runs do not collide.
        // Registering the startup instance as IStartup makes the web host use it instead of a
        // startup class.
        using var host = Microsoft.AspNetCore.WebHost.CreateDefaultBuilder()
            .UseKestrel(o => o.Listen(IPAddress.Loopback, 0))
            .ConfigureServices(s => s.AddSingleton<IStartup>(startup))
            .Build();
        // Starting the host runs the startup's service and pipeline configuration. The container
        // therefore exists only after this await.
        await host.StartAsync();

        // The Autofac scope is taken from the host's service provider, where the startup's
        // container registers itself as ILifetimeScope.
        var scope = host.Services.GetRequiredService<ILifetimeScope>();
        // The types are resolved inside a lifetime scope tagged "UI". Any registration made per
        // matching lifetime scope with that tag can only be resolved inside such a scope.
        using (var ui = scope.BeginLifetimeScope("UI"))
            foreach (var type in new[] { typeof(GameHub), typeof(GameActionHub), typeof(ExistingGamesHub), typeof(ApplicationSupportHub), typeof(LiveStreamHub), typeof(LicensingHub),
                         typeof(ReportingHub), typeof(RemoteDataStoreHub), typeof(GameHubBroadcaster), typeof(GameActionHubBroadcaster), typeof(LiveStreamHubBroadcaster),
                         typeof(LicensingHubBroadcaster), typeof(ReportingHubBroadcaster), typeof(RemoteDataStoreHubBroadcaster), typeof(ApplicationSupportHubBroadcaster), typeof(IReportService) })
                Assert.NotNull(ui.Resolve(type));

        // Renders the embedded header template through the engine that the reporting module
        // registered. ImageBase64 is given null with the null-forgiving operator so that the
        // nullable check accepts it.
        var header = await scope.Resolve<IRazorLightEngine>().CompileRenderAsync("ReportHeader.ReportHeaderTemplate.cshtml", new ReportHeaderModel
        {
            ImageBase64 = null!, ReportType = ReportType.Scoresheet, ReportTypeName = "Scoresheet",
            ReportGenerationDate = new DateTime(2026, 1, 2, 3, 4, 0), GameDetails = new GameDetails()
        });
        Assert.Contains("<h1>Scoresheet</h1>", header);
        // The generation date is expected in year-month-day form down to the minute.
        Assert.Contains("2026-01-02 03:04", header);
    }

    /// <summary>
    /// 171's StartupBase with what 170's Startup adds that runs here. Its league services module takes this test's
    /// defaults in place of the program's hidden ones (092's reader decrypts them), and no web API key.
    /// </summary>
    private sealed class ShellStartup(LiveStatsEnvironment environment, string profile, ServerConfig config) : StartupBase(environment, profile, config), IEnvironmentConfigurationReaderFactory<League>
    {
        /// <summary>
        /// LeagueEnvironment gets this class as its configuration reader factory, so the league
        /// settings come from Create below.
        /// </summary>
        protected override LeagueServicesRegistrationModule CreateLeagueServicesModule() => new(LeagueEnvironment.Create(Environment, this), new SecretsProvider());

        /// <summary>
        /// The league and metadata arguments are ignored: every reader holds the same four
        /// settings, with the local data database placed in the environment's storage directory.
        /// Backslashes become forward slashes so that a Windows path stays a valid JSON string
        /// without escaping.
        /// </summary>
        public IConfigurationReader Create(League league, LiveStatsEnvironmentBase environment, QuadeTra.LiveStats.Configuration.Application.IApplicationMetadata _) =>
            JsonConfigurationReader.FromJson($$"""
                {
                  "localDataDatabaseName": "{{Path.Combine(environment.StorageDirectoryPath, "LocalData.db").Replace("\\", "/")}}",
                  "webapiUrl": "http://127.0.0.1:9/", "isRemoteDataStoreEnabled": true, "isStreamKeyAuthenticationEnabled": true
                }
                """);

        /// <summary>
        /// The base registrations go in first and the reporting module after them. In Autofac the
        /// last registration of a service wins, so this order decides between the two if both
        /// register the same one.
        /// </summary>
        protected override void ConfigureContainer(ContainerBuilder builder)
        {
            base.ConfigureContainer(builder);
            builder.RegisterModule(new Reporting());
        }
    }

    /// <summary>
    /// 172's reporting module base with 118's template compiler, where 170's module (in the WPF assembly) gives it its
    /// WindowsRazorTemplateCompiler over a precompiled QuadeTra.eScoresheet.Volleyball.Reporting.Views assembly.
    /// </summary>
    private sealed class Reporting : ReportingRegistrationModuleBase
    {
        /// <summary>
        /// Supplies RazorTemplateCompiler through the override that the base module calls when it
        /// needs a template compiler.
        /// </summary>
        protected override IRazorTemplateCompiler CreateRazorTemplateCompiler(IComponentContext context) => new RazorTemplateCompiler();
    }

    /// <summary>
    /// Deletes the profile directory recursively, together with any databases the startup created
    /// in it. xUnit calls Dispose after each test.
    /// </summary>
    public void Dispose() => Directory.Delete(_profile, true);

    /// <summary>A local environment whose settings come from a fixed reader; every service points at this machine.</summary>
    private sealed class TestEnvironment(string directory)
        : LiveStatsEnvironment(new EnvironmentDetails(EnvironmentType.Test, DateTime.UtcNow), directory, new Metadata())
    {
        /// <summary>
        /// The environment always reports the same fixed league name.
        /// </summary>
        public override string GetLeague() => "International";

        /// <summary>
        /// The event store, local data and license databases all live in the test directory. Every
        /// remote service address points at port 9 on loopback, so the startup can configure its
        /// clients without any server being involved.
        /// </summary>
        protected override IConfigurationReader GetDefaultsReader() => JsonConfigurationReader.FromJson($$"""
            {
              "eventStoreDatabaseName": "{{Path.Combine(directory, "events.db").Replace("\\", "/")}}",
              "localDataDatabaseName": "{{Path.Combine(directory, "local.db").Replace("\\", "/")}}",
              "licenseStoreDatabaseName": "{{Path.Combine(directory, "license.db").Replace("\\", "/")}}",
              "licensingBaseUrl": "http://127.0.0.1:9/",
              "remoteDataStoreUrl": "http://127.0.0.1:9/",
              "dataWareHouseLiveStreamServiceHost": "127.0.0.1",
              "dataWareHouseLiveStreamPort": 9,
              "dataWareHouseRestServiceHost": "http://127.0.0.1:9/",
              "dataWareHousePreMatchServiceHost": "http://127.0.0.1:9/"
            }
            """);
    }

    /// <summary>
    /// Metadata for the international league, with the version taken from the test assembly itself,
    /// an empty collection argument and English as the language.
    /// </summary>
    private sealed class Metadata()
        : ApplicationMetadataBase(VolleyballLeague.International, new VersionInformationProvider().GetAssemblyVersionInformation(Assembly.GetExecutingAssembly()), [], LanguageDto.English),
          IApplicationMetadata;
}
