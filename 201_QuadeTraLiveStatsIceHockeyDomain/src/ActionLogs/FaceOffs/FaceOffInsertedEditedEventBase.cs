/*
 * Gives a common shape to face-off events that carry a complete face-off: clock, location, reason,
 * both players, winning team and a user flag. The inserted and edited events derive from it and
 * hand their details to the protected constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public abstract class FaceOffInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected FaceOffInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// PuckDropped is set to true here rather than taken as an argument, so any event built
        /// through this constructor reports the puck as dropped, while the parameterless
        /// constructor leaves it false.
        /// </summary>
        protected FaceOffInsertedEditedEventBase(TimeSpan gameClock, FaceOffLocation location, FaceOffReason reason, Guid teamOnePlayerId, Guid teamTwoPlayerId, TeamId winnerTeamId, bool isUserFlagged)
        {
            GameClock = gameClock;
            Location = location;
            Reason = reason;
            TeamOnePlayerId = teamOnePlayerId;
            TeamTwoPlayerId = teamTwoPlayerId;
            WinnerTeamId = winnerTeamId;
            PuckDropped = true;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamOnePlayerId")]
        public Guid TeamOnePlayerId { get; set; }

        [DataMember(Name = "teamTwoPlayerId")]
        public Guid TeamTwoPlayerId { get; set; }

        [DataMember(Name = "winnerTeamId")]
        public TeamId WinnerTeamId { get; set; }

        /// <summary>
        /// Location and Reason are non-nullable here, unlike in the called event, so these events
        /// always carry a value for both.
        /// </summary>
        [DataMember(Name = "location")]
        public FaceOffLocation Location { get; set; }

        [DataMember(Name = "reason")]
        public FaceOffReason Reason { get; set; }

        [DataMember(Name = "puckDropped")]
        public bool PuckDropped { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
