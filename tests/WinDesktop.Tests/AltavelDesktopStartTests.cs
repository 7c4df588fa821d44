using Autofac;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.GameServer;
using Xunit;
using Basketball = QuadeTra.LiveStats.Basketball;
using AltavelMetadata = QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.ApplicationMetadata;

namespace WinDesktop.Tests;

public class AltavelDesktopStartTests
{
    private sealed class StoppedBeforeTheApi : Exception;

    // 115's Bootstrapper started as the program starts it, stopped where the browser and the web API would come up.
    private sealed class WindowlessBootstrapper(string profile) : Bootstrapper(AltavelMetadata.Instance, new CommandLineOptions { ProfilePath = profile })
    {
        public IContainer Built => Container;
        protected override void DisplaySplashScreen() { }
        protected override void RegisterEnvironmentSwitcher(ContainerBuilder builder) { }
        protected override void DisplayStartupError(string errorMessage, string errorDetails) => throw new InvalidOperationException(errorMessage);
        protected override void DisplayConfigurationError(IEnumerable<string> missingConfigurationKeys) => throw new InvalidOperationException(string.Join(",", missingConfigurationKeys));
        protected override void RunBeforeApiStart() => throw new StoppedBeforeTheApi();
    }

    /// <summary>Started with --nbarules, its default rules follow the Meltania possession handling.</summary>
    [Fact]
    public void The_bootstrapper_builds_the_container_from_its_modules_and_starts_the_game_host()
    {
        var profile = Directory.CreateTempSubdirectory("altavel-").FullName;
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(profile, "none.config"));
        // The local store's key is a hidden setting the defaults do not hold; the test environment is given one.
        var environment = new QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.LiveStatsEnvironmentFactory().CreateLiveStatsEnvironment(EnvironmentType.Test, profile);
        environment.Use();
        var config = JObject.Parse(File.ReadAllText(environment.ConfigFilePath));
        config["localStoragePassword"] = "test-store-key";
        // The feature configuration the remote feature service would give (the in-venue feed's client factory reads it).
        config["featureConfiguration"] = new JObject();
        File.WriteAllText(environment.ConfigFilePath, config.ToString());
        using var bootstrapper = new WindowlessBootstrapper(profile);

        Assert.Throws<StoppedBeforeTheApi>(() => bootstrapper.Start(new Startup(EnvironmentType.Test, false, true)));

        Assert.Equal(EnvironmentType.Test, bootstrapper.EnvironmentType);
        Assert.True(bootstrapper.Built.IsRegistered<Basketball.Infrastructure.AutoInVenueFeedActivator>());
        Assert.NotNull(bootstrapper.Built.Resolve<IGameHost>());
        Assert.Equal(PossessionHandling.Meltania, bootstrapper.Built.Resolve<IDefaultGameRulesetProvider>().Get().Game.PossessionHandling);
        using var scope = bootstrapper.Built.BeginLifetimeScope();
        Assert.All(RegisteredHubs.Of(bootstrapper.Built), hub => scope.Resolve(hub));
    }
}
