/*
 * Moves the game time of a set of substitutions, named by integer ids, to a single TimeSpan. The
 * id array passes through Guard.ArgumentNotEmpty before any value is assigned. The game time
 * itself is not checked.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class UpdateSubstitutionGroupInGameTimeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; }

        /// <summary>
        /// A public readonly field rather than a property; readonly fixes only the array reference,
        /// not its elements.
        /// </summary>
        [DataMember(IsRequired = true, Name = "substitutionsIds")]
        public readonly int[] SubstitutionsIds;

        public UpdateSubstitutionGroupInGameTimeCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            TimeSpan gameTime,
            int[] substitutionsIds)
            : base(commandId, correlationId, fixtureId)
        {
            // The guard runs first, so a rejected id array leaves GameTime unset in the failed
            // construction.
            Guard.ArgumentNotEmpty(substitutionsIds, nameof(substitutionsIds));
            GameTime = gameTime;
            SubstitutionsIds = substitutionsIds;
        }
    }
}
