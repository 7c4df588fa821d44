/*
 * Records the player who made a steal, tied to a Turnover. The team is the opponent of the
 * turnover's team via Opponent(), and the time is the turnover's. Both are read on each access,
 * and their setters throw. Each steal adds one to the steal counts. The summary shows the stealing
 * player's running total, or nothing when there is no player summary.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public class Steal : GameAction
    {
        private readonly Turnover turnover;

        public override TeamIdDto TeamId
        {
            get => turnover.TeamId.Opponent();
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(TeamId)} of a {nameof(Steal)}.");
        }

        public override GameTime Time
        {
            get => turnover.Time;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(Time)} of a {nameof(Steal)}.");
        }

        /// <summary>
        /// Only Player is assigned, because the team and time come entirely from the turnover
        /// passed in.
        /// </summary>
        public Steal(int id, Turnover turnover, Player player) 
            : base(id)
        {
            this.turnover = turnover;
            Player = player;
        }

        public override string GetDisplayString()
        {
            return Resources.Steal;
        }

        public override string GetShortDisplayString()
        {
            return Resources.StealShort;
        }

        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? string.Empty : $"({StatsSummaryForPlayer.StealsCount})";
        }

        public override GameAction GetParent()
        {
            return turnover;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {StealsCount = 1};
        }
    }
}
