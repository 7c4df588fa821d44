/*
 * Maps setup update events back into setup models: separate methods return each team's result from
 * one team-details or team-players event, and officials come back as a list.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;

public interface IEventBackwardsResolver
{
    public TeamDetails ResolveTeamOneDetails(TeamDetailsUpdatedEvent @event);
    public TeamDetails ResolveTeamTwoDetails(TeamDetailsUpdatedEvent @event);
    public List<Official> ResolveOfficials(OfficialsUpdatedEvent @event);
    public Player[] ResolveTeamOnePlayers(TeamPlayersUpdatedEvent @event);
    public Player[] ResolveTeamTwoPlayers(TeamPlayersUpdatedEvent @event);
}
