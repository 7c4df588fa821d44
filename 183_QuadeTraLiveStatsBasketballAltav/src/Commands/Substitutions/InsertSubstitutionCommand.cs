/*
 * Describes a substitution for both teams, placed at a relative position among the recorded game
 * actions. The position goes to InsertGameActionCommand. The clock time and the four player id
 * arrays, in and out for each team, are stored here. Only the clock time passes through a guard.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class InsertSubstitutionCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        /// <summary>
        /// All four arrays are required keys, but the constructor does not reject null, so a team
        /// with no change can be passed as null or as an empty array.
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1InPlayersIds")]
        public int[] Team1InPlayersIds { get; }

        [DataMember(IsRequired = true, Name = "team1OutPlayersIds")]
        public int[] Team1OutPlayersIds { get; }

        [DataMember(IsRequired = true, Name = "team2InPlayersIds")]
        public int[] Team2InPlayersIds { get; }

        [DataMember(IsRequired = true, Name = "team2OutPlayersIds")]
        public int[] Team2OutPlayersIds { get; }

        public InsertSubstitutionCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            GameActionRelativePosition position,
            ClockTime clockTime,
            int[] team1InPlayersIds,
            int[] team1OutPlayersIds,
            int[] team2InPlayersIds,
            int[] team2OutPlayersIds)
            : base(commandId, correlationId, fixtureId, position)
        {
            // This is the only guard; it runs before any assignment.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            ClockTime = clockTime;
            // Nothing checks that an in array and its out array have equal lengths, or that a
            // player does not appear in both.
            Team1InPlayersIds = team1InPlayersIds;
            Team1OutPlayersIds = team1OutPlayersIds;
            Team2InPlayersIds = team2InPlayersIds;
            Team2OutPlayersIds = team2OutPlayersIds;
        }
    }
}
