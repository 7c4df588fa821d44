/*
 * Serves the game setup read model for each fixture. The base aggregator keeps one GameSetupValue
 * per fixture id. Pre-game and post-game helper aggregators register event handlers on its
 * dispatcher and write into that value. Queries for team members and general game info read the
 * same per-fixture value back.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.SetupAggregators;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;

public sealed class GameSetupAggregator : ReadModelAggregatorBase<GameSetupValue>, IGameSetupAggregator, IGameDetailsProvider
{
    public Dispatcher EventDispatcher => Dispatcher;

    protected override bool RecreateAggregatedValueOnBootstrap => true;

    public GameSetupAggregator(IEventStreamSubscriber eventStreamSubscriber, IEventBackwardsResolver eventBackwardsResolver)
        : base(eventStreamSubscriber, 1)
    {
        // The helpers register here, after the base constructor has run, so the inherited
        // Dispatcher they register on already exists.
        new PreGameAggregator(this, eventBackwardsResolver).RegisterEvents();
        new PostGameAggregator(this).RegisterEvents();
    }

    public GameSetupValue GetAggregatedValue(string fixtureId)
    {
        return GetOrCreateAggregatedValue(fixtureId);
    }

    protected override GameSetupValue CreateAggregatedValue(string fixtureId)
    {
        return new GameSetupValue(fixtureId);
    }

    protected override void AfterRebootstrap(string fixtureId, GameSetupValue aggregatedValue)
    {
    }

    /// <summary>
    /// A team id other than Team1 or Team2 yields an empty array rather than an error.
    /// </summary>
    public TeamMemberInfoDtoV2[] GetTeamMembers(string fixtureId, TeamIdDto teamId)
    {
        var aggregatedValue = GetAggregatedValue(fixtureId);

        return aggregatedValue.GetTeamMembers(teamId);
    }

    public GeneralGameInfoDtoV2? GetGeneralGameInfo(string fixtureId)
    {
        var aggregatedValue = GetAggregatedValue(fixtureId);

        return aggregatedValue.GameInfo;
    }
}
