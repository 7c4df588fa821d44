using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Holds, for each team, the players that a substitution in this group puts on the court.
    /// </summary>
    public sealed class SubstitutionGroup : IIdentifiable<Guid>
    {
        public Guid Id { get; }

        /// <summary>
        /// Players put on the court by a substitution with this group
        /// </summary>
        public long[] Team1PlayersOnCourt { get; private set; }

        /// <summary>
        /// Players put on the court by a substitution with this group
        /// </summary>
        public long[] Team2PlayersOnCourt { get; private set; }

        /// <summary>
        /// Identifies the substitutions in this group is legacy and cannot receive / encode a players on court list.
        /// </summary>
        public bool IsLegacyGroup { get; set; }

        /// <summary>
        /// Both players-on-court arrays stay null until SetPlayersOnCourt is called for that team.
        /// </summary>
        public SubstitutionGroup(Guid id, bool isLegacyGroup)
        {
            Id = id;
            IsLegacyGroup = isLegacyGroup;
        }

        /// <summary>
        /// Any team id other than Team1 reads the Team2 list.
        /// </summary>
        public long[] GetPlayersOnCourt(TeamIdDto teamId) => teamId == TeamIdDto.Team1 ? Team1PlayersOnCourt : Team2PlayersOnCourt;

        /// <summary>
        /// The array is stored as given, with no copy or validation, and any team id other than
        /// Team1 writes the Team2 list.
        /// </summary>
        public void SetPlayersOnCourt(TeamIdDto teamId, long[] playersOnCourt)
        {
            if (teamId == TeamIdDto.Team1)
                Team1PlayersOnCourt = playersOnCourt;
            else
                Team2PlayersOnCourt = playersOnCourt;
        }
    }
}
