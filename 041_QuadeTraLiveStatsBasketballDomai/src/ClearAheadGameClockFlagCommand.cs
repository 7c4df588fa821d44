/*
 * Serializable command that carries a fixture id, command and correlation ids, and the game action
 * ids it targets.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands
{
    [DataContract]
    public class ClearAheadGameClockFlagCommand : AltavelCommand
    {
        /// <summary>
        /// Serialized as gameEventIds rather than the property name; IsRequired makes
        /// deserialization fail when that member is absent.
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameEventIds")]
        public int[] GameActionIds { get; set; }

        public ClearAheadGameClockFlagCommand()
        {
        }

        public ClearAheadGameClockFlagCommand(string fixtureId, Guid id, Guid correlationId, int[] gameActionIds) : base(id, correlationId, fixtureId)
        {
            GameActionIds = gameActionIds;
        }
    }
}
