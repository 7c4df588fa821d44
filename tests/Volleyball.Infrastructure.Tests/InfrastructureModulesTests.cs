/*
 * Builds the volleyball back end's Autofac container from its infrastructure modules and starts it
 * in the order the shell uses. It then sends two commands through it to check that a command
 * reaches the game host and that its event comes back on an event stream. The test's own
 * environment puts every database file into a temporary profile folder, which is created per test
 * instance and deleted by Dispose. Commands go from ICommandSender.SendAndWait to the game host.
 * The resulting events reach a queue filled by the first event stream subscriber, and the test
 * polls that queue.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Autofac;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.Extensions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Infrastructure.V2;
using Xunit;

namespace Volleyball.Infrastructure.Tests;

public sealed class InfrastructureModulesTests : IDisposable
{
    private readonly string _profile = Directory.CreateTempSubdirectory("vb-infra").FullName;

    [Fact]
    public async Task The_shell_services_resolve_and_a_command_round_trips_through_the_game_host()
    {
        var environment = new TestEnvironment(_profile);
        environment.Use();
        IContainer container = null;
        var builder = new ContainerBuilder();
        builder.RegisterInfrastructureModules(environment, _profile);
        // What the shell's startup adds around the modules: the root container, logging and the
        // scoped activator of its SignalR module.
        builder.Register(_ => container);
        builder.Register(c => new ScopedActivator(c.Resolve<ILifetimeScope>(), "UI")).SingleInstance();
        builder.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
        container = builder.Build();
        using var _ = container;

        // The start order of the volleyball back end (StartupBase.Configure).
        container.Resolve<IGameHost>().Start();
        // These services are resolved only so they are built at this point of the start order; the
        // instances themselves are not used.
        container.Resolve<SharedActionAggregator>();
        foreach (var handler in container.Resolve<IEnumerable<IEventHandler>>())
            handler.RegisterEvents();
        container.Resolve<ScoreboardService>();
        container.Resolve<CourtStateService>();
        Assert.NotNull(container.ScopedResolve<LiveStreamAggregator>("LiveStream"));
        Assert.NotEmpty(container.Resolve<IEnumerable<IProcessManager>>());
        var streams = container.Resolve<IEnumerable<IEventStreamSubscriber>>().ToArray();
        // The enumerable must hold two different subscriber instances; the first of them is the
        // one observed below.
        Assert.Equal(2, streams.Distinct().Count());
        var seen = new ConcurrentQueue<Event>();
        // The subscription is made before any stream starts, so no event published after start is
        // missed.
        streams[0].SubscribeToIndividualEvents(seen.Enqueue, 0);
        foreach (var stream in streams)
            stream.Start();

        var sender = container.Resolve<ICommandSender>();
        sender.Start("ui-connection");
        var started = await sender.SendAndWait(new StartGameCommandDto { FixtureId = "VB-1" });
        var details = await sender.SendAndWait(new UpdateGameDetailsCommand
        {
            FixtureId = "VB-1", Id = Guid.NewGuid(), CorrelationId = Guid.NewGuid(), UserId = "scorer",
            GameDetails = new GameDetails { Number = 7, CompetitionName = "Beach Tour" }, Ruleset = new Ruleset(), Officials = []
        });

        Assert.True(started.WasSuccessful, started.ErrorMessage);
        Assert.True(details.WasSuccessful, details.ErrorMessage);
        // Events arrive asynchronously, so the queue is polled up to 100 times at 50 ms intervals,
        // about five seconds, before the assertion; Single then also requires that exactly one
        // details event arrived.
        for (var i = 0; i < 100 && !seen.OfType<GameDetailsUpdatedEvent>().Any(); i++)
            await Task.Delay(50);
        Assert.Equal("Beach Tour", seen.OfType<GameDetailsUpdatedEvent>().Single().GameDetails.CompetitionName);
    }

    public void Dispose() => Directory.Delete(_profile, true);

    /// <summary>A local environment whose settings come from a fixed reader; every service points at this machine.</summary>
    private sealed class TestEnvironment(string directory)
        : LiveStatsEnvironment(new EnvironmentDetails(EnvironmentType.Test, DateTime.UtcNow), directory, new Metadata())
    {
        public override string GetLeague() => "International";

        /// <summary>
        /// Backslashes are turned into forward slashes so Windows paths do not form escape
        /// sequences inside the JSON strings. The $$ raw string keeps single braces literal and
        /// uses double braces for interpolation.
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
    /// Metadata for the international league in English, with the version read from this test
    /// assembly and an empty list argument.
    /// </summary>
    private sealed class Metadata()
        : ApplicationMetadataBase(VolleyballLeague.International, new VersionInformationProvider().GetAssemblyVersionInformation(Assembly.GetExecutingAssembly()), [], LanguageDto.English),
          IApplicationMetadata;
}
