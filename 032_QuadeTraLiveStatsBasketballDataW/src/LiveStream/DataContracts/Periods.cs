/*
 * Describes the period structure of a game: the number of periods, their length, whether overtime
 * is allowed and its length, and the break lengths, all in whole minutes. Clone is a full copy
 * because every member is a value type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class Periods
{
    [DataMember(IsRequired = true, Name = "number")]
    public int Number { get; set; }

    [DataMember(IsRequired = true, Name = "length")]
    public int LengthInMinutes { get; set; }

    /// <summary>
    /// False is omitted from the output, so readers have to treat a missing field as no overtime.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Name = "overtime")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsOvertimeAllowed { get; set; }

    /// <summary>
    /// Written even when 0, unlike the break lengths below.
    /// </summary>
    [DataMember(Name = "lengthOvertime")]
    public int OvertimeLengthInMinutes { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "breakPeriod")]
    public int PeriodBreakLengthInMinutes { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "breakHalfTime")]
    public int HalfTimeBreakLengthInMinutes { get; set; }

    internal Periods Clone()
    {
        return (Periods) MemberwiseClone();
    }
}
