/*
 * Records the player who was fouled, tied to a Foul. The team is the opponent of the fouling team
 * via Opponent(), and the time is the foul's. Both are read from the foul on each access, and
 * their setters throw. Each instance adds one to the fouled-on counts. The summary shows the
 * fouled player's running total, or an empty string when there is no player summary.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public class FoulOn : GameAction
    {
        private readonly Foul foul;

        public override TeamIdDto TeamId
        {
            get => foul.TeamId.Opponent();
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(TeamId)} of a {nameof(FoulOn)}.");
        }

        public override GameTime Time
        {
            get => foul.Time;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(Time)} of a {nameof(FoulOn)}.");
        }

        /// <summary>
        /// Only Player is assigned, because setting Time or TeamId here would throw.
        /// </summary>
        public FoulOn(int id, Foul foul, Player player)
            : base(id)
        {
            this.foul = foul;
            Player = player;
        }

        public override string GetDisplayString()
        {
            return Resources.FoulOn;
        }

        public override string GetShortDisplayString()
        {
            return Resources.FoulOnShort;
        }

        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? string.Empty : $"({StatsSummaryForPlayer.FoulOnsCount})";
        }

        public override GameAction GetParent()
        {
            return foul;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {FoulOnsCount = 1};
        }
    }
}
