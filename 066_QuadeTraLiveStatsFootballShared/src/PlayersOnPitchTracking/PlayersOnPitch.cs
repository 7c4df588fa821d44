/*
 * Holds, for each team, the set of player ids on the pitch and an optional goalkeeper id. Every
 * change method builds and returns a new instance and leaves its own readonly fields as they were.
 * Substitution, ejection, goalkeeper changes and shootout setup all go through MapTeamValue or
 * With on TeamsValue. With MapTeamValue, only the named team's value is recomputed and the other
 * team's value is carried over as is.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    public class PlayersOnPitch
    {
        private readonly TeamsValue<ReadOnlySet<int>> _teamsPlayers;
        private readonly TeamsValue<int?> _teamsGoalkeepers;

        /// <summary>
        /// Starts with empty lineups and no goalkeeper on either side.
        /// </summary>
        public PlayersOnPitch()
            : this(Enumerable.Empty<int>(), null, Enumerable.Empty<int>(), null)
        {
        }

        public PlayersOnPitch(
            IEnumerable<int> teamOnePlayers, 
            int? teamOneGoalKeeper, 
            IEnumerable<int> teamTwoPlayers, 
            int? teamTwoGoalKeeper)
        : this (TeamsValue.Of(new ReadOnlySet<int>(teamOnePlayers),new ReadOnlySet<int>(teamTwoPlayers)), TeamsValue.Of(teamOneGoalKeeper, teamTwoGoalKeeper))
        {
        }

        private PlayersOnPitch(
            TeamsValue<ReadOnlySet<int>> teamsPlayers, 
            TeamsValue<int?> teamsGoalkeepers)
        {
            _teamsPlayers = teamsPlayers;
            _teamsGoalkeepers = teamsGoalkeepers;
        }

        public int? TeamOneGoalKeeper => _teamsGoalkeepers.TeamOneValue;
        
        public int? TeamTwoGoalKeeper => _teamsGoalkeepers.TeamTwoValue;
        
        public ReadOnlySet<int> TeamOnePlayers => _teamsPlayers.TeamOneValue;
        
        public ReadOnlySet<int> TeamTwoPlayers => _teamsPlayers.TeamTwoValue;

        public ReadOnlySet<int> GetTeamPlayers(TeamId teamId) => _teamsPlayers.GetTeamValue(teamId);

        public int? GetTeamGoalkeeper(TeamId teamId) => _teamsGoalkeepers.GetTeamValue(teamId);

        internal PlayersOnPitch SubstitutePlayers(TeamId teamId, int? playerOff, int? playerIn)
        {
            // The player set and the goalkeeper are remapped for the same team. So with goalkeeper
            // 1, taking off 1 and bringing in 12 also makes 12 the goalkeeper. Two null nullable
            // ints compare equal, so a null playerOff on a team with no goalkeeper makes playerIn
            // the goalkeeper.
            var newTeamsPlayers = _teamsPlayers.MapTeamValue(teamId, players => SubstitutePlayers(players, playerOff, playerIn));
            var newTeamsGoalkeepers = _teamsGoalkeepers.MapTeamValue(teamId, gkId => gkId == playerOff ? playerIn : gkId);

            return new PlayersOnPitch(newTeamsPlayers, newTeamsGoalkeepers);
        }

        /// <summary>
        /// With no incoming player, the ejected player is only removed. If that player was the
        /// goalkeeper, the team's goalkeeper becomes null.
        /// </summary>
        internal PlayersOnPitch EjectPlayer(TeamId teamId, int? playerOff) => SubstitutePlayers(teamId, playerOff, null);

        internal PlayersOnPitch SetGoalKeeper(TeamId teamId, int newGoalKeeper)
        {
            // Replaces only the goalkeeper id and reuses the existing player sets.
            var newTeamsGoalkeepers = _teamsGoalkeepers.MapTeamValue(teamId, gkId => newGoalKeeper);

            return new PlayersOnPitch(_teamsPlayers, newTeamsGoalkeepers);
        }

        /// <summary>
        /// Each team's players become its shootout takers and goalkeeper.
        /// </summary>
        internal PlayersOnPitch SetPlayersForPenaltyShootout(TeamsValue<int[]> teamsTakers, TeamsValue<int> teamsGoalkeepers)
        {
            // Null takers count as an empty array, so that team's pitch then holds just its
            // goalkeeper. Both teams' goalkeepers are replaced, not just one.
            var newTeamsPlayers = teamsTakers.With(teamsGoalkeepers, (takers, goalkeeper) => new ReadOnlySet<int>((takers ?? new int[0]).Append(goalkeeper)));

            return new PlayersOnPitch(newTeamsPlayers, teamsGoalkeepers.Map(gkId => (int?)gkId));
        }

        /// <summary>
        /// Removal happens before addition, and each step is skipped when its id is null.
        /// </summary>
        private static ReadOnlySet<int> SubstitutePlayers(ReadOnlySet<int> players, int? playerOff, int? playerIn)
        {
            var newPlayers = players;
                        
            if (playerOff.HasValue)
            {
                newPlayers = newPlayers.Remove(playerOff.Value);
            }

            if (playerIn.HasValue)
            {
                newPlayers = newPlayers.Add(playerIn.Value);
            }

            return newPlayers;
        }
    }
}
