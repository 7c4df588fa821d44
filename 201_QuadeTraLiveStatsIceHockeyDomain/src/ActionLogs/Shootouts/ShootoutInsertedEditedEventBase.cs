/*
 * Holds the clock, shootout type, rounds and user flag shared by the inserted and edited shootout
 * events, plus two confirmation flags. The rounds array is stored by reference, so later changes
 * to the caller's array show up in the event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class ShootoutInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected ShootoutInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Sets both confirmation flags to true. They have no setters, so this is the only place
        /// they become true; the parameterless constructor leaves them false.
        /// </summary>
        protected ShootoutInsertedEditedEventBase(
            TimeSpan gameClock,
            ShootoutType shootoutType,
            ShootoutRound[] shootoutRounds,
            bool isUserFlagged)
        {
            GameClock = gameClock;
            ShootoutType = shootoutType;
            ShootoutRounds = shootoutRounds;
            IsUserFlagged = isUserFlagged;
            IsConfirmed = true;
            IsScoreConfirmed = true;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "shootoutType")]
        public ShootoutType ShootoutType { get; set; }

        [DataMember(Name = "shootoutRounds")]
        public ShootoutRound[] ShootoutRounds { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }

        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; }

        [DataMember(Name = "isScoreConfirmed")]
        public bool IsScoreConfirmed { get; }
    }
}
