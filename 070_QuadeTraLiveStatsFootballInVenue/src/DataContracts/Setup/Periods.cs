using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Setup
{
  /// <summary>
  /// With EmitDefaultValue false, a zero count or length and a false extraTime are left out of the
  /// JSON entirely, so receivers must treat a missing field as zero or false.
  /// </summary>
  [DataContract]
  public class Periods
  {
    /// <summary>
    /// Amount of periods. By default there are two periods.
    /// </summary>
    [DataMember(Name = "number", EmitDefaultValue = false)]
    public int NumberOfRegularTimePeriods { get; set; }

    /// <summary>
    /// The length (in minutes) of the periods (halves) in the match.
    /// </summary>
    [DataMember(Name = "length", EmitDefaultValue = false)]
    public int HalfLengthInMinutes { get; set; }

    /// <summary>
    /// The game cannot end in a draw. 
    /// Extra time is a U shape competition.Extra time consists of two six - minute periods followed by the golden goal extra time until a goal is scored.
    /// </summary>
    [DataMember(Name = "extraTime", EmitDefaultValue = false), JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
    public bool CanGameGoToExtraTime { get; set; }

    /// <summary>
    /// In the case of Extra time the "extraTime length" property defines the legth (in minutes) of both periods.
    /// </summary>
    [DataMember(Name = "extraTimeLength", EmitDefaultValue = false)]
    public int ExtraTimeHalfLengthInMinutes { get; set; }

    /// <summary>
    /// Every field is a value type, so the shallow copy is complete.
    /// </summary>
    internal Periods Clone()
    {
      return (Periods) MemberwiseClone();
    }
  }
}
