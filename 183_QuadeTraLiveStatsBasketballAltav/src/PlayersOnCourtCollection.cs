/*
 * Tracks which player ids are on court for Team1 and Team2, keeping a list for each team that
 * exists from construction on. Callers change it through Add and Remove and read it through
 * copies, so arrays they receive never show later changes. Every per-team method rejects any other
 * TeamId before touching the map.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class PlayersOnCourtCollection
    {
        /// <summary>
        /// The lists keep insertion order. Add never inserts a duplicate, but ids copied in by the
        /// second constructor are not checked.
        /// </summary>
        private readonly Dictionary<TeamId, List<int>> playersOnCourt;

        public PlayersOnCourtCollection()
        {
            playersOnCourt = new Dictionary<TeamId, List<int>>
            {
                { TeamId.Team1, new List<int>() },
                { TeamId.Team2, new List<int>() }
            };
        }

        public PlayersOnCourtCollection(IReadOnlyDictionary<TeamId, int[]> playersOnCourt)
        {
            this.playersOnCourt = new Dictionary<TeamId, List<int>>
            {
                { TeamId.Team1, new List<int>() },
                { TeamId.Team2, new List<int>() }
            };

            // A null map or a missing team key leaves that team empty, and keys other than Team1
            // and Team2 are ignored. ToList copies each array, so later edits to the caller's
            // arrays do not reach this collection.
            if (playersOnCourt != null)
            {
                if (playersOnCourt.TryGetValue(TeamId.Team1, out var team1PlayersOnCourt))
                {
                    this.playersOnCourt[TeamId.Team1] = team1PlayersOnCourt.ToList();
                }

                if (playersOnCourt.TryGetValue(TeamId.Team2, out var team2PlayersOnCourt))
                {
                    this.playersOnCourt[TeamId.Team2] = team2PlayersOnCourt.ToList();
                }
            }
        }

        public int[] Get(TeamId team)
        {
            if (team.NotIn(TeamId.Team1, TeamId.Team2))
            {
                throw new InvalidOperationException(Resources.UnspecifiedTeamNotSupported);
            }

            // Returns a new array on each call. This overload throws with a message that names no
            // team, unlike the other methods.
            return playersOnCourt[team].ToArray();
        }

        public IReadOnlyDictionary<TeamId, int[]> Get()
        {
            // Both the dictionary and its arrays are new, so edits to the result do not affect the
            // collection.
            return new ReadOnlyDictionary<TeamId, int[]>(
                playersOnCourt.ToDictionary(i => i.Key, i => i.Value.ToArray()));
        }

        public bool IsPlayerOnCourt(TeamId teamId, int playerId)
        {
            if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
            {
                throw new InvalidOperationException(string.Format(Resources.SpecifiedTeamIsNotSupported, teamId));
            }

            return playersOnCourt[teamId].Contains(playerId);
        }

        public bool Add(TeamId teamId, int playerId)
        {
            if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
            {
                throw new InvalidOperationException(string.Format(Resources.SpecifiedTeamIsNotSupported, teamId));
            }

            // Returns false without changing anything when the id is already on court. There is no
            // limit on how many players a team may have.
            if (playersOnCourt[teamId].Contains(playerId))
            {
                return false;
            }

            playersOnCourt[teamId].Add(playerId);

            return true;
        }

        public bool Remove(TeamId teamId, int playerId)
        {
            if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
            {
                throw new InvalidOperationException(string.Format(Resources.SpecifiedTeamIsNotSupported, teamId));
            }

            // List.Remove drops only the first match and returns false when the id is absent.
            return playersOnCourt[teamId].Remove(playerId);
        }

        public int GetOnCourtCount(TeamId teamId)
        {
            if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
            {
                throw new InvalidOperationException(string.Format(Resources.SpecifiedTeamIsNotSupported, teamId));
            }

            return playersOnCourt[teamId].Count;
        }
    }
}
