/*
 * Holds the game clock, the foul array and the user flag shared by the penalty-inserted and
 * penalty-edited events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class PenaltyInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected PenaltyInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Each value is stored as given. A null foul array is not replaced with an empty one here.
        /// </summary>
        protected PenaltyInsertedEditedEventBase(TimeSpan gameClock, Foul[] fouls, bool isUserFlagged)
        {
            GameClock = gameClock;
            Fouls = fouls;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "fouls")]
        public Foul[] Fouls { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
