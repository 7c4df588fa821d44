/*
 * Command that edits a recorded jump ball action. It replaces both contesting players and the
 * winning team, and passes the action id and review flag to the base edit command.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class EditJumpBallCommand : EditGameActionCommand
    {
        /// <summary>
        /// Player ids are longs and are not checked against either team's roster here.
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1PlayerId")]
        public long Team1PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "team2PlayerId")]
        public long Team2PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "winnerTeamId")]
        public TeamId WinnerTeamId { get; set; }

        public EditJumpBallCommand()
        {
        }

        /// <summary>
        /// jumpBallId is forwarded to the base as the game action id, followed by
        /// isFlaggedForReview. The three jump-ball fields are then set in parameter order.
        /// </summary>
        public EditJumpBallCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int jumpBallId,
            long team1PlayerId,
            long team2PlayerId,
            TeamId winnerTeamId,
            bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, jumpBallId, isFlaggedForReview)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
            WinnerTeamId = winnerTeamId;
        }
    }
}
