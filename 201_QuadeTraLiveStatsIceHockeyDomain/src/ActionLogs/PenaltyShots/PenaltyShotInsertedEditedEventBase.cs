/*
 * Holds the ice location, team, player, outcome, game clock and user flag shared by the inserted
 * and edited penalty shot events. Unlike the other shared bases in this group, it is not abstract
 * and its constructors are public, so it can be created directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotInsertedEditedEventBase : IceHockeyEvent
    {
        [DataMember(Name = "iceLocation")]
        public IceLocation IceLocation { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        [DataMember(Name = "outcome")]
        public PenaltyShotOutcome Outcome { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }

        [ExcludeFromCodeCoverage]
        public PenaltyShotInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Copies all six values as given, with no checks. The derived constructors forward their
        /// arguments to it in this same parameter order.
        /// </summary>
        public PenaltyShotInsertedEditedEventBase(
            IceLocation iceLocation,
            TeamId teamId,
            Guid playerId,
            PenaltyShotOutcome outcome,
            TimeSpan gameClock,
            bool isUserFlagged)
        {
            IceLocation = iceLocation;
            TeamId = teamId;
            PlayerId = playerId;
            Outcome = outcome;
            GameClock = gameClock;
            IsUserFlagged = isUserFlagged;
        }
    }
}
