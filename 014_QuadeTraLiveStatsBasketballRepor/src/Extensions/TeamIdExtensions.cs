/*
 * Relates a team id to the scoresheet's home and away teams by comparing it with each team's
 * TeamId. It also maps Team1 and Team2 to their coach signature types and throws for any other id.
 * SignatureExtensions uses that mapping to find coach signatures.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class TeamIdExtensions
    {
        public static bool IsHome(this TeamIdDto teamId, ScoresheetModel model)
        {
            return model.HomeTeam.TeamId == teamId;
        }
        
        public static bool IsAway(this TeamIdDto teamId, ScoresheetModel model)
        {
            return model.AwayTeam.TeamId == teamId;
        }

        internal static SignatureTypeDto ToCoachSignatureType(this TeamIdDto teamId)
        {
            return teamId switch
            {
                TeamIdDto.Team1 => SignatureTypeDto.Team1Coach,
                TeamIdDto.Team2 => SignatureTypeDto.Team2Coach,
                _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null)
            };
        }
    }
}
