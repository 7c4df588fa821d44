/*
 * Lists the printable reports as a data contract, serialized by the camel-case name in each
 * EnumMember and numbered implicitly by position from 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
  /// <summary>
  /// Reports are related to a package. For e.g. both standard box score and team sheet box score are related to standard report type.
  /// </summary>
  [DataContract]
  public enum ReportType
  {
    /// <summary>
    /// Values are positional: BoxScoreType reuses 0 to 2 and copies AdvancedSinglePageBoxScore's
    /// number, so inserting or reordering members here changes those values and any numbers already
    /// stored.
    /// </summary>
    [EnumMember(Value = "boxScore")] StandardBoxScore,
    [EnumMember(Value = "fibaBoxScore")] FibaBoxScore,
    [EnumMember(Value = "advancedBoxScore")] AdvancedBoxScore,
    [EnumMember(Value = "playByPlay")] PlayByPlay,
    [EnumMember(Value = "playByPlayScoring")] PlayByPlayScoring,
    [EnumMember(Value = "quarterByQuarter")] QuarterByQuarter,
    [EnumMember(Value = "scoreSheet")] ScoreSheet,
    [EnumMember(Value = "shotAreas")] ShotAreas,
    [EnumMember(Value = "shotChart")] ShotChart,
    [EnumMember(Value = "playerEvaluation")] PlayerEvaluation,
    [EnumMember(Value = "startList")] StartList,
    [EnumMember(Value = "lineUpAnalysis")] LineUpAnalysis,
    [EnumMember(Value = "rotationsSummary")] RotationsSummary,
    [EnumMember(Value = "playerPlusMinus")] PlayerPlusMinus,
    // ALTAVAN reports
    [EnumMember(Value = "altavanBoxScore")] AltavanBoxScore,
    /// <summary>
    /// Position 15; BoxScoreType.AdvancedSinglePageBoxScore takes this value by cast, so it shifts
    /// along with any change to the members above.
    /// </summary>
    [EnumMember(Value = "advancedSinglePageBoxScore")] AdvancedSinglePageBoxScore,
    [EnumMember(Value = "altavanPlayByPlay")] AltavanPlayByPlay,
    [EnumMember(Value = "altavanShotAreas")] AltavanShotAreas,
    [EnumMember(Value = "altavanShotChart")] AltavanShotChart,
    [EnumMember(Value = "altavanLineUpAnalysis")] AltavanLineUpAnalysis,
    [EnumMember(Value = "altavanRotationsSummary")] AltavanRotationsSummary,
    [EnumMember(Value = "altavanPlayerPlusMinus")] AltavanPlayerPlusMinus,
    [EnumMember(Value = "altavanGameBook")] AltavanGameBook,
    [EnumMember(Value = "altavanSimpleBoxScore")] AltavanSimpleBoxScore
  }
}
