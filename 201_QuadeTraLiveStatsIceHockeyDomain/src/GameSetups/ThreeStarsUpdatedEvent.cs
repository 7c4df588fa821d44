/*
 * Event carrying the three stars of the game as an array of player ids.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ThreeStarsUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ThreeStarsUpdatedEvent()
        {
        }

        /// <summary>
        /// The array length is not checked, so any number of ids, including none, is stored as
        /// given.
        /// </summary>
        public ThreeStarsUpdatedEvent(Guid[] playerIds)
        {
            PlayerIds = playerIds;
        }

        [DataMember(Name = "playerIds")] public Guid[] PlayerIds { get; set; }
    }
}
