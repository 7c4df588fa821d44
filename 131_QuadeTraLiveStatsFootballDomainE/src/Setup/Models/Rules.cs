using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents the rules of a game.</summary>
    [DataContract]
    public class Rules
    {
        /// <summary>Gets or sets the number of halves.</summary>
        /// <value>The number of halves.</value>
        [DataMember(Name = "numberOfHalves")]
        public int NumberOfHalves { get; set; }

        /// <summary>Gets or sets the half length.</summary>
        /// <value>The half length.</value>
        [DataMember(Name = "halfLength")]
        public TimeSpan HalfLength { get; set; }

        /// <summary>Gets or sets the extra time half length.</summary>
        /// <value>The extra time half length.</value>
        [DataMember(Name = "extraTimeHalfLength")]
        public TimeSpan ExtraTimeHalfLength { get; set; }

        /// <summary>Gets or sets a value indicating whether the game can go to extra time.</summary>
        /// <value>True if the game can go to extra time.</value>
        [DataMember(Name = "canGameGoToExtraTime")]
        public bool CanGameGoToExtraTime { get; set; }

        /// <summary>Gets or sets a value indicating whether penalty shoot outs can be used.</summary>
        /// <value>True if penalty shoot outs can be used.</value>
        [DataMember(Name = "canUsePenaltyShootOuts")]
        public bool CanUsePenaltyShootOuts { get; set; }

        /// <summary>Gets or sets the number of players on the field.</summary>
        /// <value>The number of players on the field.</value>
        [DataMember(Name = "numberOfPlayersOnField")]
        public int NumberOfPlayersOnField { get; set; }

        /// <summary>Gets or sets the half time break length.</summary>
        /// <value>The half time break length.</value>
        [DataMember(Name = "halfTimeBreakLength")]
        public TimeSpan HalfTimeBreakLength { get; set; }

        /// <summary>Gets or sets the sin bin time.</summary>
        /// <value>The sin bin time.</value>
        [DataMember(Name = "sinBinTime")]
        public TimeSpan SinBinTime { get; set; }

        /// <summary>Gets or sets the warm up time.</summary>
        /// <value>The warm up time.</value>
        [DataMember(Name = "warmUpTime")]
        public TimeSpan WarmUpTime { get; set; }

        /// <summary>Gets or sets the efficiency formula.</summary>
        /// <value>The efficiency formula.</value>
        [DataMember(Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        /// <summary>Gets or sets the available periods.</summary>
        /// <value>The available periods.</value>
        [DataMember(Name = "availablePeriods")]
        public Period[] AvailablePeriods { get; set; }

        /// <summary>Gets or sets the number of substitutions.</summary>
        /// <value>The number of substitutions.</value>
        [DataMember(Name = "numberOfSubstitutions")]
        public int NumberOfSubstitutions { get; set; }

        /// <summary>Gets or sets a value indicating whether the clock runs downwards.</summary>
        /// <value>True if the clock runs downwards.</value>
        [DataMember(Name = "isClockRunningDownwards")]
        public bool IsClockRunningDownwards { get; set; }

        /// <summary>Gets or sets a value indicating whether golden goal is enabled.</summary>
        /// <value>True if golden goal is enabled.</value>
        [DataMember(Name = "isGoldenGoalEnabled")]
        public bool IsGoldenGoalEnabled { get; set; }

        /// <summary>Initializes a new instance of the <see cref="Rules"/> class.</summary>
        public Rules()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Rules"/> class.</summary>
        /// <param name="numberOfHalves">The number of halves.</param>
        /// <param name="halfLength">The half length.</param>
        /// <param name="extraTimeHalfLength">The extra time half length.</param>
        /// <param name="canGameGoToExtraTime">Whether the game can go to extra time.</param>
        /// <param name="canUsePenaltyShootOuts">Whether penalty shoot outs can be used.</param>
        /// <param name="numberOfPlayersOnField">The number of players on the field.</param>
        /// <param name="numberOfSubstitutions">The number of substitutions.</param>
        /// <param name="halfTimeBreakLength">The half time break length.</param>
        /// <param name="sinBinTime">The sin bin time.</param>
        /// <param name="warmUpTime">The warm up time.</param>
        /// <param name="efficiencyFormula">The efficiency formula.</param>
        /// <param name="availablePeriods">The available periods.</param>
        /// <param name="isClockRunningDownwards">Whether the clock runs downwards.</param>
        /// <param name="isGoldenGoalEnabled">Whether golden goal is enabled.</param>
        public Rules(int numberOfHalves, TimeSpan halfLength, TimeSpan extraTimeHalfLength, bool canGameGoToExtraTime, bool canUsePenaltyShootOuts, int numberOfPlayersOnField, int numberOfSubstitutions, TimeSpan halfTimeBreakLength, TimeSpan sinBinTime, TimeSpan warmUpTime, string efficiencyFormula, Period[] availablePeriods, bool isClockRunningDownwards, bool isGoldenGoalEnabled)
        {
            // Values are stored as given, with no checks that the numbers fit together. A zero or
            // negative NumberOfHalves, or a zero HalfLength, is kept unchanged.
            this.NumberOfHalves = numberOfHalves;
            // HalfLength is independent of any Period.Length in AvailablePeriods; nothing here
            // keeps them equal. Example: a HalfLength of 45 minutes can sit next to a period of
            // length 40 minutes.
            this.HalfLength = halfLength;
            // ExtraTimeHalfLength is stored even when CanGameGoToExtraTime is false; the flag does
            // not clear it.
            this.ExtraTimeHalfLength = extraTimeHalfLength;
            this.CanGameGoToExtraTime = canGameGoToExtraTime;
            this.CanUsePenaltyShootOuts = canUsePenaltyShootOuts;
            this.NumberOfPlayersOnField = numberOfPlayersOnField;
            this.HalfTimeBreakLength = halfTimeBreakLength;
            this.SinBinTime = sinBinTime;
            this.WarmUpTime = warmUpTime;
            this.EfficiencyFormula = efficiencyFormula;
            // The periods array is stored by reference, not copied, so changes the caller later
            // makes to the array are seen through this Rules instance. Null is kept as null.
            this.AvailablePeriods = availablePeriods;
            // NumberOfSubstitutions is assigned here, out of parameter order, yet still set
            // exactly once.
            this.NumberOfSubstitutions = numberOfSubstitutions;
            this.IsClockRunningDownwards = isClockRunningDownwards;
            this.IsGoldenGoalEnabled = isGoldenGoalEnabled;
        }
    }
}
