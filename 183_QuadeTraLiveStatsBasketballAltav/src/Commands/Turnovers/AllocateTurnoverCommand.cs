/*
 * Assigns a player to an existing turnover, given by its integer id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
    [DataContract]
    public class AllocateTurnoverCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "turnoverId")]
        public int TurnoverId { get; }
        
        /// <summary>
        /// This is nullable and settable, yet marked IsRequired = true: the key must be present in
        /// a payload, but its value may be null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; set; }

        public AllocateTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, 
            int turnoverId, int? playerId) : base(commandId, correlationId, fixtureId)
        {
            TurnoverId = turnoverId;
            PlayerId = playerId;
        }
    }
}
