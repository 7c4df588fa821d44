/*
 * Maps the scoresheet's team one and team two ids to the published Home or Away team, using team
 * one's advantage from the match setup.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using Team = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.Team;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Extensions
{
    internal static class TeamExtensions
    {
        /// <summary>
        /// A null team id yields null, and any other id is mapped by the non-nullable overload.
        /// </summary>
        internal static Team? GetTeam(this ISharedActionValue value, TeamId? teamId)
        {
            if (teamId == null)
            {
                return null;
            }

            return value.GetTeam(teamId.Value);
        }

        internal static Team GetTeam(this ISharedActionValue value, TeamId teamId)
        {
            // The mapping is swapped when team one is set as Away: then TeamOne gives Away and any
            // other id gives Home.
            var reverse = value.Setup.TeamOneDetails.TeamAdvantage == TeamAdvantage.Away;

            if (teamId == TeamId.TeamOne)
            {
                if (!reverse)
                {
                    return Team.Home;
                }

                return Team.Away;
            }

            if (!reverse)
            {
                return Team.Away;
            }

            return Team.Home;
        }
    }
}
