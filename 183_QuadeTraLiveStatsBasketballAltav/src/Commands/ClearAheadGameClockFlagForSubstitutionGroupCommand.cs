/*
 * Mirrors ClearAheadGameClockFlagCommand but targets one substitution group by Guid instead of a
 * list of action ids. It also derives from Command directly and takes the user id from the caller.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    /// <summary>
    /// Clears the AheadGameClock flag on the given <see cref="SubstitutionGroupId"/>.
    /// </summary>
    [DataContract]
    public class ClearAheadGameClockFlagForSubstitutionGroupCommand : Command
    {
        [DataMember(IsRequired = true, Name = "substitutionGroupId")]
        public Guid SubstitutionGroupId { get; set; }

        public ClearAheadGameClockFlagForSubstitutionGroupCommand()
        {
        }

        /// <summary>
        /// Base arguments go in the order fixture, command id, correlation id, user id, not the
        /// command-first order that AltavelCommand subclasses take.
        /// </summary>
        public ClearAheadGameClockFlagForSubstitutionGroupCommand(string fixtureId, Guid id, Guid correlationId, string userId,
            Guid substitutionGroupId) : base(fixtureId, id, correlationId, userId)
        {
            SubstitutionGroupId = substitutionGroupId;
        }
    }
}
