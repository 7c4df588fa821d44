/*
 * Replaces the contents of one substitution group, identified by a Guid, for a single team. It
 * carries the clock time and the arrays of incoming and outgoing player ids. The clock time and
 * both arrays pass through Guard.ArgumentNotNull before anything is assigned. The team id and
 * group id are not checked.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class EditSubstitutionGroupCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "substitutionGroupId")]
        public Guid SubstitutionGroupId { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        /// <summary>
        /// Empty arrays pass the null guards, and nothing here compares the length of the in array
        /// with the out array.
        /// </summary>
        [DataMember(IsRequired = true, Name = "inPlayersIds")]
        public int[] InPlayersIds { get; }

        [DataMember(IsRequired = true, Name = "outPlayersIds")]
        public int[] OutPlayersIds { get; }

        public EditSubstitutionGroupCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            Guid substitutionGroupId,
            TeamId teamId,
            ClockTime clockTime,
            int[] inPlayersIds,
            int[] outPlayersIds)
            : base(commandId, correlationId, fixtureId)
        {
            // These three guards run before the assignments, so a rejected argument leaves no
            // partly built command.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(inPlayersIds, nameof(inPlayersIds));
            Guard.ArgumentNotNull(outPlayersIds, nameof(outPlayersIds));

            TeamId = teamId;
            ClockTime = clockTime;
            SubstitutionGroupId = substitutionGroupId;
            // The arrays are stored by reference, so the command shares them with the caller.
            InPlayersIds = inPlayersIds;
            OutPlayersIds = outPlayersIds;
        }
    }
}
