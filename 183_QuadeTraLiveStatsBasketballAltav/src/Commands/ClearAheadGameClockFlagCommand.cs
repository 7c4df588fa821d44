/*
 * Unlike the AltavelCommand types, this derives straight from Command and passes the caller's user
 * id through. A parameterless constructor and a settable GameActionIds let it be built empty and
 * filled in later.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    /// <summary>
    /// Clears the AheadGameClock flag on the given <see cref="GameActionIds"/>.
    /// </summary>
    [DataContract]
    public class ClearAheadGameClockFlagCommand : Command
    {
        /// <summary>
        /// The serialized name is "gameEventIds" although the property is GameActionIds, so
        /// payloads must use the former key.
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameEventIds")]
        public int[] GameActionIds { get; set; }

        public ClearAheadGameClockFlagCommand()
        {
        }

        public ClearAheadGameClockFlagCommand(string fixtureId, Guid id, Guid correlationId, string userId,
            int[] gameActionIds) : base(fixtureId, id, correlationId, userId)
        {
            GameActionIds = gameActionIds;
        }
    }
}
