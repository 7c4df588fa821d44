/*
 * Pre-match game rules; every setting is nullable, and all durations are TimeSpan values.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    /// <summary>
    /// Game rules from the pre-match data; a null value means the data did not set it and the
    /// configured default applies.
    /// </summary>
    [DataContract]
    public class Rules
    {
        /// <summary>
        /// Kept as an opaque string; nothing here parses or checks the formula.
        /// </summary>
        [DataMember(Name = "efficiencyFormula")] public string EfficiencyFormula { get; set; }
        [DataMember(Name = "numberOfHalves")] public int? NumberOfHalves { get; set; }
        [DataMember(Name = "halfLength")] public TimeSpan? HalfLength { get; set; }
        /// <summary>
        /// Overtime permission and overtime length are separate fields, so either can be set
        /// without the other.
        /// </summary>
        [DataMember(Name = "isOvertimeAllowed")] public bool? IsOvertimeAllowed { get; set; }
        [DataMember(Name = "overtimeLength")] public TimeSpan? OvertimeLength { get; set; }
        [DataMember(Name = "halfTimeBreakLength")] public TimeSpan? HalfTimeBreakLength { get; set; }
        [DataMember(Name = "isPenaltyShootOutAllowed")] public bool? IsPenaltyShootOutAllowed { get; set; }
        [DataMember(Name = "sinBinTime")] public TimeSpan? SinBinTime { get; set; }
        [DataMember(Name = "warmUpTime")] public TimeSpan? WarmUpTime { get; set; }
        /// <summary>
        /// Nullable like the rest; a value of zero stays zero and is not the same as unset.
        /// </summary>
        [DataMember(Name = "numberOfPlayersOnField")] public int? NumberOfPlayersOnField { get; set; }
        [DataMember(Name = "isGoldenGoalEnabled")] public bool? IsGoldenGoalEnabled { get; set; }
        [DataMember(Name = "isClockRunningDownwards")] public bool? IsClockRunningDownwards { get; set; }
    }
}
