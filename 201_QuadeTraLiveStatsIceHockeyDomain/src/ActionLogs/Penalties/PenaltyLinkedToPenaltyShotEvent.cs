/*
 * Links a penalty to a penalty shot by storing the penalty shot's id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyLinkedToPenaltyShotEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PenaltyLinkedToPenaltyShotEvent()
        {
        }

        /// <summary>
        /// Only the id is stored, and the parameterless constructor leaves it as Guid.Empty.
        /// </summary>
        public PenaltyLinkedToPenaltyShotEvent(Guid penaltyShotId)
        {
            PenaltyShotId = penaltyShotId;
        }

        [DataMember(Name = "players")]
        public Guid PenaltyShotId { get; set; }
    }
}
