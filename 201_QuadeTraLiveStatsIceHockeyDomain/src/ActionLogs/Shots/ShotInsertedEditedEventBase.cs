/*
 * Holds the shot fields shared by the shot insert and edit events, so both serialize location,
 * team, outcome, clock, shooter, optional blocker and user flag under identical member names.
 * Subclasses add only what differs, such as the period and insert position of an inserted shot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class ShotInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected ShotInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Copies each argument straight to its property with no checks. A null blockedByPlayerId
        /// stays null, which records a shot with no blocking player.
        /// </summary>
        protected ShotInsertedEditedEventBase(IceLocation location, TeamId teamId, ShotOutcome outcome, TimeSpan gameClock,
            Guid playerId, Guid? blockedByPlayerId, bool isUserFlagged)
        {
            Location = location;
            TeamId = teamId;
            Outcome = outcome;
            GameClock = gameClock;
            PlayerId = playerId;
            BlockedByPlayerId = blockedByPlayerId;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "outcome")]
        public ShotOutcome Outcome { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        /// <summary>
        /// Nullable, unlike PlayerId, so consumers must handle a shot whose blocker is absent.
        /// </summary>
        [DataMember(Name = "blockedByPlayerId")]
        public Guid? BlockedByPlayerId { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
