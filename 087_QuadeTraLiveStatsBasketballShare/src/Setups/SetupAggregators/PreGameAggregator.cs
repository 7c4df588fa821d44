/*
 * Keeps each fixture's pre-game setup up to date from incoming setup events. It does so by storing
 * event payloads in the fixture's value held by GameSetupAggregator. RegisterEvents must be called
 * before any event is handled; it subscribes one handler per event type on the shared dispatcher.
 * Older event versions are converted by the backwards resolver and handed to the matching newer
 * handler, so each piece of state is written in one place. Every handler replaces its field
 * wholesale, so the last event received for a fixture wins.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.SetupAggregators;

/// <summary>
/// Does not own any state: every write goes into the setup value that the GameSetupAggregator
/// passed in returns for the event's fixture.
/// </summary>
internal sealed class PreGameAggregator(GameSetupAggregator aggregator, IEventBackwardsResolver eventBackwardsResolver)
{
    private readonly GameSetupAggregator _aggregator = aggregator;
    private readonly IEventBackwardsResolver _eventBackwardsResolver = eventBackwardsResolver;

    /// <summary>
    /// Each legacy and V2 pair is registered separately. Both land in the same state, because the
    /// legacy handlers only convert and forward.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, HandleEvent);
        dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, HandleEvent);
        dispatcher.Register<TeamPlayersUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, HandleEvent);
        dispatcher.Register<TeamMembersUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<TeamMembersUpdatedEventDtoV2>(this, HandleEvent);
        dispatcher.Register<OfficialsUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<OfficialsUpdatedEventDtoV2>(this, HandleEvent);
        dispatcher.Register<GameRulesUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<LicenseOptionsSetEventDto>(this, HandleEvent);
    }

    /// <summary>
    /// Converts the legacy event and forwards it to the HandleEvent overload matching the
    /// resolver's result type.
    /// </summary>
    private void HandleEvent(GeneralGameDetailsUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveGameDetails(@event));

    private void HandleEvent(GeneralGameDetailsUpdatedEventDtoV2 @event) =>
        _aggregator.GetAggregatedValue(@event.FixtureId).GameInfo = @event.GameDetails;

    private void HandleEvent(TeamGeneralInfoUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamDetails(@event));

    private void HandleEvent(TeamGeneralInfoUpdatedEventDtoV2 @event)
    {
        var value = _aggregator.GetAggregatedValue(@event.FixtureId);
        // Any team id other than Team1 is written to TeamTwo.
        if (@event.TeamId == TeamIdDto.Team1)
            value.TeamOne.Details = @event.TeamInfo;
        else
            value.TeamTwo.Details = @event.TeamInfo;
    }

    private void HandleEvent(TeamPlayersUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamPlayers(@event));

    private void HandleEvent(TeamPlayersUpdatedEventDtoV2 @event)
    {
        var value = _aggregator.GetAggregatedValue(@event.FixtureId);
        if (@event.TeamId == TeamIdDto.Team1)
            value.TeamOne.Players = @event.Players;
        else
            value.TeamTwo.Players = @event.Players;
    }

    private void HandleEvent(TeamMembersUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamMembers(@event));

    private void HandleEvent(TeamMembersUpdatedEventDtoV2 @event)
    {
        var value = _aggregator.GetAggregatedValue(@event.FixtureId);

        // Members flagged as deleted are dropped before the list replaces the team's current one.
        // A member missing from the event is therefore removed as well.
        var members = @event.Members.Where(m => !m.IsDeleted).ToArray();
        if (@event.TeamId == TeamIdDto.Team1)
            value.TeamOne.Members = members;
        else
            value.TeamTwo.Members = members;
    }

    private void HandleEvent(OfficialsUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveOfficials(@event));

    private void HandleEvent(OfficialsUpdatedEventDtoV2 @event) =>
        _aggregator.GetAggregatedValue(@event.FixtureId).Officials = @event.Officials;

    /// <summary>
    /// Game rules and license options have only one event version, so no conversion step exists and
    /// the payload is stored as received.
    /// </summary>
    private void HandleEvent(GameRulesUpdatedEventDto @event) =>
        _aggregator.GetAggregatedValue(@event.FixtureId).GameRules = @event.GameRules;

    private void HandleEvent(LicenseOptionsSetEventDto @event) =>
        _aggregator.GetAggregatedValue(@event.FixtureId).LicenseOptions = @event.Options;
}
