/*
 * Contract for turning older game-setup event DTOs into their V2 forms, one method per event kind.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Resolvers
{
  public interface IEventBackwardsResolver
  {
    /// <summary>
    /// Each method takes only the older event and returns its V2 counterpart.
    /// </summary>
    GeneralGameDetailsUpdatedEventDtoV2 ResolveGameDetails(GeneralGameDetailsUpdatedEventDto @event);
    OfficialsUpdatedEventDtoV2 ResolveOfficials(OfficialsUpdatedEventDto @event);
    TeamGeneralInfoUpdatedEventDtoV2 ResolveTeamDetails(TeamGeneralInfoUpdatedEventDto @event);
    TeamPlayersUpdatedEventDtoV2 ResolveTeamPlayers(TeamPlayersUpdatedEventDto @event);
    TeamMembersUpdatedEventDtoV2 ResolveTeamMembers(TeamMembersUpdatedEventDto @event);
  }
}
