/*
 * Records a full edit of an existing shot, carrying the same seven shot fields as an inserted shot
 * through the shared base but no period id or insert position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotEditedEvent : ShotInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public ShotEditedEvent()
        {
        }

        /// <summary>
        /// Every argument is passed to the base constructor unchanged and in the same order.
        /// </summary>
        public ShotEditedEvent(IceLocation location, TeamId teamId, ShotOutcome outcome, TimeSpan gameClock,
            Guid playerId, Guid? blockedByPlayerId, bool isUserFlagged) : base(location, teamId, outcome, gameClock,
            playerId, blockedByPlayerId, isUserFlagged)
        {
        }
    }
}
