/*
 * Records one team's outcome of a jump ball, with the player and whether it was won. It links back
 * to the JumpBall through GetParent. It keeps the base ConvertToStatsSummary, so it adds nothing
 * to the stats counts.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class JumpBallResult : GameAction
    {
        private readonly JumpBall jumpBall;

        public bool IsWon { get; private set; }

        public JumpBallResult(int id, GameTime time, TeamIdDto teamId, bool isWon, Player player, JumpBall jumpBall) 
            : base(id)
        {
            Time = time;
            TeamId = teamId;
            IsWon = isWon;
            Player = player;
            this.jumpBall = jumpBall;
        }

        public override string GetDisplayString()
        {
            return IsWon ? Resources.JumpBallWon : Resources.JumpBallLost;
        }

        public override string GetShortDisplayString()
        {
            return Resources.JumpBallShort;
        }

        public override GameAction GetParent()
        {
            return jumpBall;
        }
    }
}
