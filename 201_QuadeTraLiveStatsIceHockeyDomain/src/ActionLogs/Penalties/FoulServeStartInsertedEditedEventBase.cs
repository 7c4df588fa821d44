/*
 * Holds the foul-serve start id, game clock and user flag shared by the inserted and edited
 * foul-serve start events. The protected constructor copies each of the three values into its
 * property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class FoulServeStartInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected FoulServeStartInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Derived constructors call this first, so these three properties are already set when
        /// their own bodies assign the remaining fields.
        /// </summary>
        protected FoulServeStartInsertedEditedEventBase(Guid foulServeStartId, TimeSpan gameClock, bool isUserFlagged)
        {
            FoulServeStartId = foulServeStartId;
            GameClock = gameClock;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "foulServeStartId")]
        public Guid FoulServeStartId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
