/*
 * Rewrites an existing jump ball action with the two players who jumped, one per team, and the
 * winning team. The action id and the optional review flag go to the base edit command.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class EditJumpBallCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "team1PlayerId")]
        public int Team1PlayerId { get; }
        
        [DataMember(IsRequired = true, Name = "team2PlayerId")]
        public int Team2PlayerId { get; }

        [DataMember(IsRequired = true, Name = "winnerTeamId")]
        public TeamId WinnerTeamId { get; }

        /// <summary>
        /// initialJumpballId fills the base command's action id, the slot that the other edit
        /// commands fill with gameActionId.
        /// </summary>
        public EditJumpBallCommand(
            Guid commandId, 
            Guid correlationId, 
            string fixtureId, 
            int initialJumpballId, 
            int team1PlayerId, 
            int team2PlayerId, 
            TeamId winnerTeamId,
            bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, initialJumpballId, isFlaggedForReview)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
            WinnerTeamId = winnerTeamId;
        }
    }
}
