/*
 * Holds the serve end id, game clock and user flag shared by its subclasses, such as the edited
 * event, under one set of contract names.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class FoulServeEndInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected FoulServeEndInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Copies the three values unchanged, and only subclasses can call it. The parameterless
        /// form leaves every value at its default.
        /// </summary>
        protected FoulServeEndInsertedEditedEventBase(Guid foulServeEndId, TimeSpan gameClock, bool isUserFlagged)
        {
            FoulServeEndId = foulServeEndId;
            GameClock = gameClock;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "foulServeEndId")]
        public Guid FoulServeEndId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
