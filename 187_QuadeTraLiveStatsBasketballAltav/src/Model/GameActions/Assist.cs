/*
 * Records the player credited with an assist on a shot. Team and game time are not stored. They
 * are read from the shot on every access, and their setters throw, so the assist always matches
 * its shot. Each assist adds one to the assist counts. The summary text shows the player's running
 * total, or an empty string when no player summary was attached.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public class Assist : GameAction
    {
        private readonly Shot shot;

        public override TeamIdDto TeamId
        {
            get => shot.TeamId;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(TeamId)} of an {nameof(Assist)}.");
        }

        public override GameTime Time
        {
            get => shot.Time;
            internal set => throw new InvalidOperationException($"Cannot modify {nameof(Time)} of an {nameof(Assist)}.");
        }

        /// <summary>
        /// Only Player is assigned here, because assigning Time or TeamId would hit the throwing
        /// setters above.
        /// </summary>
        public Assist(int id, Shot shot, Player player)
            : base(id)
        {
            this.shot = shot;
            Player = player;
        }

        public override string GetDisplayString()
        {
            return Resources.Assist;
        }

        public override string GetShortDisplayString()
        {
            return Resources.AssistShort;
        }
        
        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? string.Empty : $"({StatsSummaryForPlayer.AssistsCount})";
        }

        public override GameAction GetParent()
        {
            return shot;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {AssistsCount = 1};
        }
    }
}
