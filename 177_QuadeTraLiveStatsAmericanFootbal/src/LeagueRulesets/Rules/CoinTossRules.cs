namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the coin toss rules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record CoinTossRules
    {
        /// <summary>
        /// Gets how often the coin toss occurs during overtime periods (null if no repeat).
        /// </summary>
        public int? OccursEveryNthOvertimePeriod { get; init; }

        /// <summary>
        /// Gets how often the winner team of an overtime toss can select an option.
        /// </summary>
        public int? WinnerTeamSelectEveryNthOvertimeToss { get; init; }

        /// <summary>
        /// Gets the type of play given to the winner of a toss during overtime periods.
        /// </summary>
        public PlayType OvertimePlayAfterCoinToss { get; init; }

        /// <summary>
        /// Gets the options that the winner of the toss can choose from during regular periods.
        /// </summary>
        public CoinTossOption[] RegularPeriodOptions { get; init; }

        /// <summary>
        /// Gets the options that the winner of the toss can choose from during overtime periods.
        /// </summary>
        public CoinTossOption[] OvertimeOptions { get; init; }
    }
}
