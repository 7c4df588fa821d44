/*
 * Records a jump-ball situation of a given type at a given time. Its team is always Unspecified
 * and cannot be set, so StatsSummaryAggregator.Process skips it and it never receives stats
 * snapshots.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class JumpballSituation : GameAction
    {
        public override TeamIdDto TeamId
        {
            get => TeamIdDto.Unspecified;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(TeamId)} of a {nameof(JumpballSituation)}.");
        }

        public JumpballSituationType Type { get; internal set; }

        /// <summary>
        /// Time is set here but TeamId is not, since its setter throws.
        /// </summary>
        public JumpballSituation(int id, GameTime time, JumpballSituationType type) 
            : base(id)
        {
            Time = time;
            Type = type;
        }

        public override string GetDisplayString()
        {
            return Resources.JumpBallSituation;
        }
    }
}
