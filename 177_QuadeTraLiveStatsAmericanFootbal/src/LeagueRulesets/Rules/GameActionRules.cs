namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the game action rules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record GameActionRules
    {
        /// <summary>
        /// Gets the distance in yards needed for a first down.
        /// </summary>
        public int FirstDownDistance { get; init; }

        /// <summary>
        /// Gets the yardage to the goal line for an extra point try.
        /// </summary>
        public int ExtraPointTryYards { get; init; }

        /// <summary>
        /// Gets the yardage to the goal line for a two-point conversion.
        /// </summary>
        public int TwoPointConversionTryYards { get; init; }

        /// <summary>
        /// Gets the number of points awarded to a team scoring an extra point with a kick.
        /// </summary>
        public int PatKickPoints { get; init; }

        /// <summary>
        /// Gets the number of points awarded to a team scoring an extra point with a touchdown.
        /// </summary>
        public int PatTouchdownPoints { get; init; }

        /// <summary>
        /// Gets the number of points awarded to a team scoring an extra point with a safety.
        /// </summary>
        public int PatSafetyPoints { get; init; }

        /// <summary>
        /// Gets the yardage for the ball holder position.
        /// </summary>
        public int HolderPositionYards { get; init; }

        /// <summary>
        /// Gets the field goal game action rules.
        /// </summary>
        public FieldGoalRules FieldGoal { get; init; }

        /// <summary>
        /// Gets the safety game action rules.
        /// </summary>
        public SafetyRules Safety { get; init; }

        /// <summary>
        /// Gets the touchdown game action rules.
        /// </summary>
        public TouchdownRules Touchdown { get; init; }

        /// <summary>
        /// Gets the missed field goal game action rules.
        /// </summary>
        public MissedFieldGoalRules MissedFieldGoal { get; init; }

        /// <summary>
        /// Gets the kickoff game action rules.
        /// </summary>
        public KickOffRules KickOff { get; init; }

        /// <summary>
        /// Gets the fair catch game action rules.
        /// </summary>
        public FairCatchRules FairCatch { get; init; }

        /// <summary>
        /// Gets the Touchback game action rules.
        /// </summary>
        public TouchbackRules Touchback { get; init; }

        /// <summary>
        /// Gets the snap rules.
        /// </summary>
        public SnapRules Snap { get; init; }

        /// <summary>
        /// Gets the Penalty Rules.
        /// </summary>
        public PenaltyRules Penalty { get; init; }
    }
}
