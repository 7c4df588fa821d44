/*
 * Records a short beach game through the domain commands and replays it inside an Autofac
 * container. The constructor sends commands in this order: game details with the ruleset, team
 * details, players, setup confirmation, first set initialization, starting line-ups, confirmation
 * of the line-up action by its aggregate id, and the start of the set. Rally appends a serve and a
 * point. Open wires the event store, repository, resolver and shared aggregator, every event
 * handler, and every concrete class named "...Service" from the aggregator's assembly. It then
 * adds the caller's registrations, registers handler events, resolves the services and bootstraps
 * the stream.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;
using System.Reflection;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace Volleyball.Tests;

/// <summary>
/// Test helper: a beach game recorded through the domain commands (teams of two, line-ups, a
/// started first set), and a container that opens it with the shared aggregator and its event
/// handlers registered as the desktop program registers them.
/// </summary>
public sealed class RecordedSet
{
    public ScoresheetFixture Game { get; } = new();

    public RecordedSet()
    {
        // Sets 3 sets, 21 points per set and 15 in the tiebreak, and court-switch totals of 7 and
        // 5. Two players are on court, and both the minimum and maximum active players are 2, so
        // each team's two players fill its side exactly.
        var ruleset = new Ruleset
        {
            DisciplineType = VolleyballDiscipline.Beach, NumberOfSets = 3, Substitution = new(), Challenge = new(), Sanction = new(), ManualTimeouts = [], PeriodicTimeout = new(),
            Point = new PointRuleset { PointsToWinNormalSet = 21, PointsToWinTiebreak = 15, TotalPointsForCourtSwitch = 7, TotalPointsForCourtSwitchOnTiebreak = 5 },
            Player = new PlayerRuleset { PlayersOnCourt = 2, MinActivePlayers = 2, MaxActivePlayers = 2, MaxPlayerShirtNumber = 99 }
        };
        // The ruleset goes into the static GameRuleset as well as into the game details command.
        // Classes using this helper therefore sit in the GameRuleset collection.
        GameRuleset.Ruleset = ruleset;
        Game.Send(r => new UpdateGameDetailsCommandHandler(r), new UpdateGameDetailsCommand { GameDetails = new GameDetails { Number = 7, CompetitionName = "Beach Tour" }, Ruleset = ruleset, Officials = [] });
        // TeamOne's id comes from Id.WithStatsEngine(1, 501) and TeamTwo's from
        // Id.WithLiveStats(2), so the recorded game contains both kinds of id.
        Game.Send(Internal<UpdateTeamDetailsCommand>(), new UpdateTeamDetailsCommand
        {
            TeamOne = new TeamDetails { Id = Id.WithStatsEngine(1, 501), Name = "Sand Sharks", ShortName = "Sharks", ShortCode = "SS", Color = "#0146AE", TeamAdvantage = TeamAdvantage.Home },
            TeamTwo = new TeamDetails { Id = Id.WithLiveStats(2), Name = "Net Gains", ShortName = "Gains", ShortCode = "NG", Color = "#CD1141", TeamAdvantage = TeamAdvantage.Away }
        });
        // Player ids 11, 12, 21 and 22 are the ones the line-ups below and Rally's serverId refer
        // to.
        Game.Send(Internal<UpdateTeamPlayersCommand>(), new UpdateTeamPlayersCommand
        {
            TeamOnePlayers = [Player(11, 1, TeamId.TeamOne), Player(12, 2, TeamId.TeamOne)],
            TeamTwoPlayers = [Player(21, 1, TeamId.TeamTwo), Player(22, 2, TeamId.TeamTwo)]
        });
        Game.Send(r => new ConfirmGameSetupCommandHandler(r), new ConfirmGameSetupCommand());
        Game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
        // On each team the player in position 1 serves. The added event's AggregateId is the
        // action id that is confirmed next.
        var lineup = Game.Send(r => new AddStartingLineupsCommandHandler(r), new AddStartingLineupsCommand
        {
            StartingLineup = new StartingLineupContainer
            {
                TeamOneLineup = [new() { Position = 1, PlayerId = 11, IsServing = true }, new() { Position = 2, PlayerId = 12 }],
                TeamTwoLineup = [new() { Position = 1, PlayerId = 21, IsServing = true }, new() { Position = 2, PlayerId = 22 }]
            }
        }).OfType<StartingLineupsAddedEvent>().Single();
        Game.Send(r => new ConfirmActionCommandHandler(r), new ConfirmActionCommand { ActionId = lineup.AggregateId });
        Game.Send(r => new StartGamesetCommandHandler(r), new StartGamesetCommand());
    }

    /// <summary>The domain's internal handler of a command, made as the command executor makes it.</summary>
    private static Func<IVolleyballRepository, ICommandHandler> Internal<TCommand>() where TCommand : VolleyballCommand
    {
        // Looks for the one domain type whose direct base class is
        // VolleyballCommandHandler<TCommand>. Single throws if there is no such type or more than
        // one.
        var type = typeof(VolleyballRepository).Assembly.GetTypes().Single(t => t.BaseType == typeof(VolleyballCommandHandler<TCommand>));
        // Each Send builds a new handler, passing the repository as its only constructor argument.
        return r => (ICommandHandler)Activator.CreateInstance(type, r);
    }

    /// <summary>
    /// The shirt number is Pno plus 4, so Pno 1 wears 5. The last name is the id as text, for
    /// example "11".
    /// </summary>
    private static Player Player(long id, int pno, TeamId team) =>
        new() { Id = Id.WithLiveStats(id), Pno = pno, UniformNumber = pno + 4, TeamId = team, FirstName = "P", LastName = id.ToString(), Active = true };

    /// <summary>Serves a rally and closes it with a point for the winner; returns the rally id.</summary>
    public Guid Rally(TeamId server, long serverId, TeamId winner)
    {
        // The server always serves from position 1. The RallyAddedEvent's AggregateId is the rally
        // id used to close the rally.
        var rallyId = Game.Send(r => new ServeAndStartRallyCommandHandler(r),
                new ServeAndStartRallyCommand { TeamId = server, ServerId = serverId, ServerPosition = 1 })
            .OfType<RallyAddedEvent>().Single().AggregateId;
        Game.Send(r => new AddPointAndCloseRallyCommandHandler(r), new AddPointAndCloseRallyCommand { RallyId = rallyId, WinnerTeamId = winner });
        return rallyId;
    }

    /// <summary>The recorded events, numbered from 1 by the event store.</summary>
    public Event[] Events() => Game.Store.Load(ScoresheetFixture.FixtureId);

    /// <summary>
    /// Registers the shared aggregator, its event handlers and services like the program, lets the
    /// caller add the part under test, then bootstraps the recorded stream (or the events given).
    /// </summary>
    public IContainer Open(Action<ContainerBuilder> register, Action<IContainer> beforeBootstrap = null, Event[] events = null)
    {
        // The subscriber replays the events passed in, or the whole stream recorded so far.
        var subscriber = new InMemoryEventStreamSubscriber(events ?? Events());
        var builder = new ContainerBuilder();
        builder.RegisterInstance(subscriber).As<IEventStreamSubscriber>();
        builder.RegisterInstance(Game.Store).As<IEventStore>();
        builder.RegisterInstance(Game.Repository).AsImplementedInterfaces();
        builder.RegisterType<EventBackwardsResolver>().As<IEventBackwardsResolver>();
        builder.RegisterType<SharedActionAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
        var shared = typeof(IEventHandler).Assembly;
        // Every IEventHandler in the shared assembly is a singleton, so the instance told to
        // register its events is the one that later receives them.
        builder.RegisterAssemblyTypes(shared).Where(t => t.IsAssignableTo<IEventHandler>()).As<IEventHandler>().SingleInstance();
        // Services are chosen by name ending in "Service" and must be concrete classes. The array
        // is kept so that each one can be resolved after the build.
        var services = shared.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.Name.EndsWith("Service")).ToArray();
        builder.RegisterTypes(services).AsSelf().AsImplementedInterfaces().SingleInstance();
        // Caller registrations come after the defaults, and Autofac uses the last registration
        // when it resolves a single service, so these can replace the defaults.
        register(builder);
        var container = builder.Build();
        // Every handler registers its events, and every service is created, before the stream is
        // bootstrapped.
        foreach (var handler in container.Resolve<IEnumerable<IEventHandler>>())
            handler.RegisterEvents();
        foreach (var service in services)
            container.Resolve(service);
        // Lets the caller resolve further parts after the build but before any event is replayed.
        beforeBootstrap?.Invoke(container);
        // The fixture id comes from the first event, so an empty event array makes First throw.
        subscriber.Bootstrap((events ?? Game.Store.Load(ScoresheetFixture.FixtureId)).First().FixtureId);
        return container;
    }

    /// <summary>Test helper: an interface whose calls do nothing and return defaults (as completed tasks where asynchronous).</summary>
    public class Nothing : DispatchProxy
    {
        protected override object Invoke(MethodInfo method, object[] args)
        {
            var type = method.ReturnType;
            if (type == typeof(Task)) return Task.CompletedTask;
            // A Task<T> return becomes Task.FromResult<T>(null). Reflection passes the zero value
            // for a null argument when T is a value type.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [null]);
            // Value types get their default instance, while void and reference types get null.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        public static T Of<T>() => Create<T, Nothing>();
    }
}
