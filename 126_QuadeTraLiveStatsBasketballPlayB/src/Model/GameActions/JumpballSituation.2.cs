/*
 * Models a jump ball situation as a game action that belongs to no team and carries only its time
 * and its situation kind. Its display text depends on the game type.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions
{
    public sealed class JumpballSituation : GameAction
    {
        /// <summary>
        /// TeamId always reads None, and an internal set throws InvalidOperationException.
        /// StatsSummaryAggregator.Process therefore skips this action.
        /// </summary>
        public override TeamIdDto TeamId { 
            get => TeamIdDto.None;
            internal set => throw new System.InvalidOperationException("Cannot modify TeamId of a JumpballSituation."); 
        }

        public JumpballSituationType Type { get; internal set; }

        public JumpballSituation(int id, GameTime time, JumpballSituationType type)
            : base(id)
        {
            Time = time;
            Type = type;
        }

        public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Normal)
        {
            // FastPlay games get the tap-off text, and every other game type gets the jump ball
            // situation text.
            if (gameType == GameTypeDto.FastPlay)
            {
                return Resources.JumpballTapOff;
            }

            return Resources.JumpBallSituation;
        }
    }
}
