/*
 * Serializable command that carries a fixture id, command and correlation ids, and one
 * substitution group id in place of individual action ids.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands
{
    [DataContract]
    public class ClearAheadGameClockFlagForSubstitutionGroupCommand : AltavelCommand
    {
        /// <summary>
        /// IsRequired makes deserialization fail when substitutionGroupId is missing.
        /// </summary>
        [DataMember(IsRequired = true, Name = "substitutionGroupId")]
        public Guid SubstitutionGroupId { get; set; }

        public ClearAheadGameClockFlagForSubstitutionGroupCommand()
        {
        }

        /// <summary>
        /// The base constructor takes fixtureId after the two Guids, unlike the order here.
        /// </summary>
        public ClearAheadGameClockFlagForSubstitutionGroupCommand(string fixtureId, Guid id, Guid correlationId, Guid substitutionGroupId) : base(id, correlationId, fixtureId)
        {
            this.SubstitutionGroupId = substitutionGroupId;
        }
    }
}
