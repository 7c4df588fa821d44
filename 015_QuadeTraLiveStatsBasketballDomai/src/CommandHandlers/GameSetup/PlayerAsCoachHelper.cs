/*
 * Copies LiveStatsIds between a team's players and coaches so that a new command entry for someone
 * already held in the other role reuses that record's id. Each method walks the existing domain
 * members of the other role and looks for a command entry matching on QuadeTraId, StatsEngineId
 * and StatsEngineExternalId together. On a match, the entry's Id is replaced through a record
 * `with` expression that changes only LiveStatsId.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

internal static class PlayerAsCoachHelper
{
    /// <summary>
    /// Only command players whose Id is still new can match. For each existing coach, just the
    /// first matching player is changed, and a player with no matching coach keeps its new id.
    /// </summary>
    public static void AssignProperIdToPlayerIfAlreadyCoach(Commands.GameSetup.Player[] commandPlayers,
                                                            IReadOnlyCollection<Domain.TeamMember> members)
    {
        foreach (var member in members.Where(x => x.MemberType == TeamMemberTypeDto.Coach))
        {
            var player = commandPlayers.FirstOrDefault(x => x.Id.IsNew() &&
                                                            x.Id.QuadeTraId == member.Id.QuadeTraId &&
                                                            x.Id.StatsEngineId == member.Id.StatsEngineId &&
                                                            x.Id.StatsEngineExternalId == member.Id.StatsEngineExternalId);

            if (player != null)
            {
                player.Id = player.Id with { LiveStatsId = member.Id.LiveStatsId };
            }
        }
    }

    public static void AssignProperIdToCoachIfAlreadyPlayer(this Commands.GameSetup.TeamMember[] commandMembers,
                                                            IReadOnlyCollection<Domain.Player> players)
    {
        foreach (var teamMember in commandMembers.Where(x => x.Type == Commands.GameSetup.TeamMemberType.Coach && x.Id.IsNew()))
        {
            // Players with manual ids are never used as a source. If no player matches, the coach
            // entry keeps its new id.
            var player = players.FirstOrDefault(x => !x.Id.IsManual() &&
                                                     x.Id.QuadeTraId == teamMember.Id.QuadeTraId &&
                                                     x.Id.StatsEngineId == teamMember.Id.StatsEngineId &&
                                                     x.Id.StatsEngineExternalId == teamMember.Id.StatsEngineExternalId);

            if (player != null)
            {
                teamMember.Id = teamMember.Id with { LiveStatsId = player.Id.LiveStatsId };
            }
        }
    }
}
