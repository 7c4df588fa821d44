/*
 * Box score variants serialized by name, whose numeric values equal those of the matching
 * ReportType members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
  [DataContract]
  public enum BoxScoreType
  {
    /// <summary>
    /// Implicit values 0, 1 and 2 equal ReportType's StandardBoxScore, FibaBoxScore and
    /// AdvancedBoxScore, though Standard's serialized name differs ("standardBoxScore" versus
    /// "boxScore").
    /// </summary>
    [EnumMember(Value = "standardBoxScore")]
    Standard,

    [EnumMember(Value = "fibaBoxScore")]
    Fiba,

    [EnumMember(Value = "advancedBoxScore")]
    Advanced,

    /// <summary>
    /// Takes ReportType's value, 15 by its position there, because it does not directly follow
    /// Advanced in that enum.
    /// </summary>
    [EnumMember(Value = "advancedSinglePageBoxScore")]
    AdvancedSinglePageBoxScore = (int)ReportType.AdvancedSinglePageBoxScore
  }
}
