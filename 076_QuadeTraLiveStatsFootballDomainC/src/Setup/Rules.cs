/*
 * Game rules sent with UpdateGameInformationCommand; every member is required except the clock
 * direction and golden goal flags.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using System;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public sealed class Rules
    {
        /// <summary>
        /// The only constructor; it sets four members and leaves the rest at their defaults (0,
        /// false, TimeSpan.Zero, null formula) until they are assigned, so new Rules(2,
        /// TimeSpan.FromMinutes(45), TimeSpan.FromMinutes(15), true) still has
        /// NumberOfPlayersOnField at 0.
        /// </summary>
        public Rules(int numberOfHalves, TimeSpan halfLength, TimeSpan extraTimeHalfLength, bool canGameGoToExtraTime)
        {
            NumberOfHalves = numberOfHalves;
            HalfLength = halfLength;
            ExtraTimeHalfLength = extraTimeHalfLength;
            CanGameGoToExtraTime = canGameGoToExtraTime;
        }

        [DataMember(IsRequired = true, Name = "numberOfHalves")]
        public int NumberOfHalves { get; set; }

        [DataMember(IsRequired = true, Name = "halfLength")]
        public TimeSpan HalfLength { get; set; }

        [DataMember(IsRequired = true, Name = "extraTimeHalfLength")]
        public TimeSpan ExtraTimeHalfLength { get; set; }

        [DataMember(IsRequired = true, Name = "canGameGoToExtraTime")]
        public bool CanGameGoToExtraTime { get; set; }

        [DataMember(IsRequired = true, Name = "canUsePenaltyShootOuts")]
        public bool CanUsePenaltyShootOuts { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfPlayersOnField")]
        public int NumberOfPlayersOnField { get; set; }

        [DataMember(IsRequired = true, Name = "halfTimeBreakLength")]
        public TimeSpan HalfTimeBreakLength { get; set; }

        [DataMember(IsRequired = true, Name = "sinBinTime")]
        public TimeSpan SinBinTime { get; set; }

        [DataMember(IsRequired = true, Name = "warmupTime")]
        public TimeSpan WarmupTime { get; set; }

        /// <summary>
        /// Starts null through null! unless it is assigned after construction.
        /// </summary>
        [DataMember(IsRequired = true, Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; } = null!;

        [DataMember(IsRequired = true, Name = "numberOfSubstitutions")]
        public int NumberOfSubstitutions { get; set; }

        /// <summary>
        /// Not required, so an omitted value means false; the same holds for IsGoldenGoalEnabled
        /// below.
        /// </summary>
        [DataMember(Name = "isClockRunningDownwards")]
        public bool IsClockRunningDownwards { get; set; }

        [DataMember(Name = "IsGoldenGoalEnabled")]
        public bool IsGoldenGoalEnabled { get; set; }
    }
}
