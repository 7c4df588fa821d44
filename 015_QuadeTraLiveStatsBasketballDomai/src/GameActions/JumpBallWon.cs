/*
 * The winning side of the opening jump ball; possession goes to the winning team.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class JumpBallWon : JumpBallResult
    {
        public JumpBallWon(int id, InitialJumpBall initialJumpBall, GameTime gameTime, Team team, long? playerId) 
            : base(id, initialJumpBall, gameTime, team, playerId)
        {
        }

        /// <summary>
        /// Rejects a null player and checks that the player is active. Returns true only when the
        /// id differs from the current one.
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
            return Team.Id;
        }
    }
}
