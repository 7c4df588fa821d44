using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    /// <summary>
    /// Base class representing a shot in the PlayByPlay object graph
    /// </summary>
    public abstract class Shot : GameAction
    {
        /// <summary>
        /// Number of points made by this game action
        /// </summary>
        public abstract int MadePoints { get; }

        /// <summary>
        /// Team one score
        /// </summary>
        public int Team1Score { get; internal set; }

        /// <summary>
        /// Team two score
        /// </summary>
        public int Team2Score { get; internal set; }

        /// <summary>
        /// Whether this goal was a successful shot
        /// </summary>
        public bool Succeeded { get; internal set; }

        /// <summary>
        /// Whether this shot was second chance points
        /// </summary>
        public bool SecondChancePoints { get; internal set; }
        
        /// <summary>
        /// Whether these points were scored from a turnover
        /// </summary>
        public bool PointsFromTurnover { get; internal set; }

        protected Shot(int id, bool succeeded)
            : base(id)
        {
            Succeeded = succeeded;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            // MadePoints already returns 0 for a miss; the Succeeded check does the same thing
            // here.
            return new StatsSummary {PointsCount = Succeeded ? MadePoints : 0};
        }

        public override string GetGameSummaryDisplayString()
        {
            // Only made shots with a player show that player's running points, e.g. "(14)".
            return StatsSummaryForPlayer != null && Succeeded ? $"({StatsSummaryForPlayer.PointsCount})" : string.Empty;
        }
    }
}
