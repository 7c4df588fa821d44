/*
 * Holds the game clock, team and user flag that both the inserted and edited delayed penalty
 * events carry, serialized under the same contract names in each.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class DelayedPenaltyInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected DelayedPenaltyInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Only derived types can call this. It copies the three values as given, without checks,
        /// so a zero clock or a default team passes through unchanged.
        /// </summary>
        protected DelayedPenaltyInsertedEditedEventBase(
            TimeSpan gameClock,
            TeamId teamId,
            bool isUserFlagged)
        {
            GameClock = gameClock;
            TeamId = teamId;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
