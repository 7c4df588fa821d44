/*
 * Records a block by a defender on a field goal. The team is the opponent of the shooting team,
 * found through Opponent() on every read, and the time is the field goal's; both setters throw.
 * Each block adds one to the block counts. The summary shows the blocker's running total, or
 * nothing when no player summary was attached.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public class Block : GameAction
    {
        private readonly FieldGoal fieldGoal;

        public override TeamIdDto TeamId
        {
            // The team is derived, not stored, so if the field goal's team is changed later, the
            // block's team follows it.
            get => fieldGoal.TeamId.Opponent();
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(TeamId)} of a {nameof(Block)}.");
        }

        public override GameTime Time
        {
            get => fieldGoal.Time;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(Time)} of an {nameof(Block)}.");
        }

        public FieldGoal FieldGoal => fieldGoal;

        public Block(int id, FieldGoal fieldGoal, Player player)
            : base (id)
        {
            this.fieldGoal = fieldGoal;
            Player = player;
        }

        public override string GetDisplayString()
        {
            return Resources.Block;
        }

        public override string GetShortDisplayString()
        {
            return Resources.BlockShort;
        }
        
        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? string.Empty : $"({StatsSummaryForPlayer.BlocksCount})";
        }

        public override GameAction GetParent()
        {
            return fieldGoal;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {BlocksCount = 1};
        }
    }
}
