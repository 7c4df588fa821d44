/*
 * Carries end-of-game summary data such as actual start and end time, durations, temperature,
 * attendance and whether any actions were flagged. Member names follow the DataContract
 * attributes, and the Newtonsoft converters control how the start time and the flag are written as
 * JSON.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;

[DataContract]
[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}")]
public class SummaryMessage : IdMessageBase
{
    /// <summary>
    /// Unlike the other messages, the fixed type tag is explicitly a data member, so "type":
    /// "summary" is written out.
    /// </summary>
    [DataMember(Name = "type")]
    public override string Type { get => "summary"; set { } }

    /// <summary>
    /// The JsonConverter attribute affects only Newtonsoft serialization; the DataContract
    /// serializer ignores it.
    /// </summary>
    [DataMember(Name = "timeActual")]
    [JsonConverter(typeof(UtcDateTimeConverter))]
    public DateTime TimeActualUtc { get; set; }

    /// <summary>
    /// Held as a plain string, so no converter runs, and without EmitDefaultValue off a null is
    /// written rather than omitted.
    /// </summary>
    [DataMember(Name = "timeEndActual")]
    public string TimeEndActualUtc { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "duration")]
    public int DurationInMinutes { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "durationActual")]
    public int DurationActualInMinutes { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "temperature")]
    public int TemperatureInDegreesCelsius { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "attendance")]
    public int Attendance { get; set; }

    /// <summary>
    /// The default of bool? is null, so only a missing value is omitted; false is still written, as
    /// a lowercase string by this converter.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Name = "hasFlaggedActions")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.ToLowerString)]
    public bool? HasFlaggedActions { get; set; }
}
