/*
 * Defines a data-contract command that sets one game time for a group of substitutions identified
 * by number, passing command, correlation and fixture ids to the AltavelCommand base.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions
{
    [DataContract]
    public class UpdateSubstitutionGroupInGameTimeCommand : AltavelCommand
    {
        [DataMember(Name = "gameTime", IsRequired = true)]
        public TimeSpan GameTime { get; private set; }

        [DataMember(Name = "substitutionsIds", IsRequired = true)]
        public readonly Int32[] SubstitutionsIds;

        public UpdateSubstitutionGroupInGameTimeCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            TimeSpan gameTime,
            Int32[] substitutionsIds) : base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotEmpty(substitutionsIds,nameof(substitutionsIds));
            
            GameTime = gameTime;
            // The caller's array is stored by reference, so later changes to its elements show
            // through this command despite the readonly field.
            SubstitutionsIds = substitutionsIds;
        }
    }
}
