/*
 * Data-contract enum naming which team, home or away, holds an advantage.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
  [DataContract]
  public enum TeamAdvantageDto
  {
    /// <summary>
    /// Zero, so an unassigned value reads as Unknown.
    /// </summary>
    [EnumMember(Value = "unknown")] Unknown = 0,
    [EnumMember(Value = "home")] Home = 1,
    [EnumMember(Value = "away")] Away = 2
  }
}
