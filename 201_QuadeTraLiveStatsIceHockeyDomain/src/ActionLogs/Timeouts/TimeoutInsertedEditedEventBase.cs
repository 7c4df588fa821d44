/*
 * Holds the timeout fields shared by the insert and edit events, so both serialize type, optional
 * team, user flag and clock under the same member names.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class TimeoutInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected TimeoutInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Copies the arguments with no checks, and a null timeoutTeamId is stored as null, meaning
        /// no team.
        /// </summary>
        protected TimeoutInsertedEditedEventBase(TimeoutType type, TeamId? timeoutTeamId, bool isUserFlagged, TimeSpan gameClock)
        {
            TimeoutType = type;
            TeamId = timeoutTeamId;
            IsUserFlagged = isUserFlagged;
            GameClock = gameClock;
        }

        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [DataMember(Name = "timeoutType")]
        public TimeoutType TimeoutType { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
