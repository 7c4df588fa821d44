/*
 * Helpers for game-server tests. Controller wires a basketball GameController for one fixture over
 * the given event store and service bus. For stamps a command with a fixture id and fresh ids.
 * Teams builds a team update for two named teams with empty member lists.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain;
using Id = QuadeTra.LiveStats.Basketball.Domain.Commands.Id;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace GameServer.Tests;

// The basketball domain as the desktop program joins it to the game server: its command handlers
// registered from the domain assembly and run by the Autofac command executor, over a fixture
// repository on the given event store with the FIBA live-stats ruleset.
public static class Basketball
{
    public static GameController Controller(string fixtureId, IEventStore store, IServiceBus bus)
    {
        var builder = new ContainerBuilder();
        builder.RegisterInstance(new FixtureRepository(store, new DefaultGameRulesetProvider(new Fiba.LiveStatsRuleset(), null, null),
            new EventV1BackwardsResolver())).As<IAggregateRepository<Fixture, string>>();
        // Every command handler in the assembly that holds FixtureRepository is registered; this
        // has to happen before builder.Build().
        AutofacCommandExecutor.RegisterCommandHandlers(builder).From(typeof(FixtureRepository).Assembly);
        return new GameController(fixtureId, new AutofacCommandExecutor(builder.Build()), store, new ServiceBusEventPublisher(bus));
    }

    /// <summary>
    /// The same command object is changed and returned. The fresh Guids mean no two stamped
    /// commands share an Id or a CorrelationId.
    /// </summary>
    public static T For<T>(T command, string fixtureId = "F1") where T : Command
    {
        command.FixtureId = fixtureId;
        command.Id = Guid.NewGuid();
        command.CorrelationId = Guid.NewGuid();
        return command;
    }

    /// <summary>
    /// The home team gets id 1 and colour FFFFFF, and the away team gets id 2 and 000000.
    /// </summary>
    public static UpdateTeamsCommand Teams(string home, string away) => For(new UpdateTeamsCommand
    {
        Team1Details = Team(1, home, "FFFFFF"), Team2Details = Team(2, away, "000000"), Team1Members = [], Team2Members = []
    });

    private static TeamGeneralInfo Team(long id, string name, string color) => new()
    {
        TeamId = Id.WithQuadeTra(id, id * 100), Name = name, ShortName = name, ShortCode = name[..3], LongCode = name[..3],
        PrimaryColor = color, SecondaryColor = color
    };
}
