/*
 * Holds one read-only set of player ids per team, reached through the team id. Each set can be
 * replaced on its own, or both can be taken together from two teams' on-court players or from
 * another pair.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal class PlayerSetPair
    {
        private ReadOnlySet<long> _team1Set = new ReadOnlySet<long>();
        private ReadOnlySet<long> _team2Set = new ReadOnlySet<long>();

        /// <summary>
        /// Team1 and Team2 map to their own sets; any other id throws on both read and write, and
        /// writing a null set is rejected.
        /// </summary>
        public ReadOnlySet<long> this[TeamIdDto teamId]
        {
            get =>
                teamId switch
                {
                    TeamIdDto.Team1 => _team1Set,
                    TeamIdDto.Team2 => _team2Set,
                    _ => throw new ArgumentOutOfRangeException(nameof(teamId))
                };
            set
            {
                Guard.ArgumentNotNull(value, nameof(value));
                switch (teamId)
                {
                    case TeamIdDto.Team1:
                        _team1Set = value;
                        break;
                    case TeamIdDto.Team2:
                        _team2Set = value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(teamId));
                }
            }
        }

        public void CopyFrom(Team team1, Team team2)
        {
            Reset(team1.PlayersOnCourt, team2.PlayersOnCourt);
        }

        public void CopyFrom(PlayerSetPair source)
        {
            // Passes the source's two sets through Reset, so both teams are replaced in one step.
            Reset(source._team1Set, source._team2Set);
        }

        private void Reset(ReadOnlySet<long> set1, ReadOnlySet<long> set2)
        {
            // Null inputs become empty sets; together with the indexer's null check, this means a
            // read never returns null.
            _team1Set = set1 ?? new ReadOnlySet<long>();
            _team2Set = set2 ?? new ReadOnlySet<long>();
        }
    }
}
