/*
 * Identifies which report to produce. Each member carries an explicit EnumMember Value, so
 * serialized data holds those camel-case strings rather than the member names; a member can be
 * renamed without touching stored or exchanged data, but a Value string cannot, and a string not
 * listed here has no matching member. Numbers are implicit from 0 in declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports
{
    [DataContract]
    public enum ReportType
    {
        /// <summary>
        /// Serialized data must carry this Value string exactly; it is not spelled like the member
        /// name, so keep it unchanged when renaming the member.
        /// </summary>
        [EnumMember(Value = "standartBoxScore")]
        StandardBoxScore,
        [EnumMember(Value = "advancedBoxScore")]
        AdvancedBoxScore,
        [EnumMember(Value = "advancedSinglePageBoxScore")]
        AdvancedSinglePageBoxScore,
        [EnumMember(Value = "scoresheet")]
        Scoresheet,
        [EnumMember(Value = "fibaBoxScore")]
        FibaBoxScore,
        [EnumMember(Value = "fibaPlayByPlay")]
        FibaPlayByPlay,
        [EnumMember(Value = "fibaPlayByPlayScoring")]
        FibaPlayByPlayScoring,
        [EnumMember(Value = "fibaQuarterByQuarter")]
        FibaQuarterByQuarter,
        [EnumMember(Value = "fibaShotAreas")]
        FibaShotAreas,
        [EnumMember(Value = "fibaShotChart")]
        FibaShotChart,
        [EnumMember(Value = "fibaPlayerEvaluation")]
        FibaPlayerEvaluation,
        [EnumMember(Value = "fibaStartList")]
        FibaStartList,
        [EnumMember(Value = "fibaLineUpAnalysis")]
        FibaLineUpAnalysis,
        [EnumMember(Value = "fibaRotationsSummary")]
        FibaRotationsSummary,
        [EnumMember(Value = "fibaPlayerPlusMinus")]
        FibaPlayerPlusMinus,
        [EnumMember(Value = "altavanBoxScore")]
        AltavanBoxScore,
        [EnumMember(Value = "altavanPlayByPlay")]
        AltavanPlayByPlay,
        [EnumMember(Value = "altavanShotAreas")]
        AltavanShotAreas,
        [EnumMember(Value = "altavanShotChart")]
        AltavanShotChart,
        [EnumMember(Value = "altavanLineUpAnalysis")]
        AltavanLineUpAnalysis,
        [EnumMember(Value = "altavanRotationsSummary")]
        AltavanRotationsSummary,
        [EnumMember(Value = "altavanPlayerPlusMinus")]
        AltavanPlayerPlusMinus,
        [EnumMember(Value = "altavanGameBook")]
        AltavanGameBook,
        /// <summary>
        /// AltavanSimpleBoxScore is last, value 23; appending after it keeps earlier numbers.
        /// </summary>
        [EnumMember(Value = "altavanSimpleBoxScore")]
        AltavanSimpleBoxScore
    }
}
