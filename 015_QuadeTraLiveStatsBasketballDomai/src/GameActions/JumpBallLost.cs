/*
 * The losing side of the opening jump ball; possession goes to the opponent of the losing team.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class JumpBallLost : JumpBallResult
    {
        public JumpBallLost(int id, InitialJumpBall initialJumpBall, GameTime gameTime, Team team, long? playerId) 
            : base(id, initialJumpBall, gameTime, team, playerId)
        {
        }

        /// <summary>
        /// A null player throws. Otherwise the player must pass the active check, and the result is
        /// true only when the id differs from the stored one, which matches JumpBallWon.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            if (playerId == null)
            {
                throw new ArgumentNullException(nameof(playerId));
            }

            CheckPlayerIsActive(playerId);

            return PlayerId != playerId;            
        }

        public override TeamIdDto? GetBallPossession()
        {
            return Team.Opponent.Id;
        }
    }
}
