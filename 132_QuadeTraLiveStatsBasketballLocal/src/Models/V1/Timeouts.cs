/*
 * Timeout rules: a style, counts per period, per half and for extra time, and a TimeoutsAllowed
 * string. All counts are carried together; nothing here chooses which ones apply for a given
 * style.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Timeouts
{
    /// <summary>
    /// Unrecognized style text becomes null through EnumSerializer.
    /// </summary>
    [DataMember(Name="timeoutsStyle")]
    [JsonConverter(typeof(EnumSerializer))]
    public TimeoutsStyle? TimeoutsStyle { get; set; }

    [DataMember(Name="timeoutsPeriod1")]
    public int TimeoutsPeriod1 { get; set; }

    [DataMember(Name="timeoutsPeriod2")]
    public int TimeoutsPeriod2 { get; set; }

    [DataMember(Name="timeoutsPeriod3")]
    public int TimeoutsPeriod3 { get; set; }

    [DataMember(Name="timeoutsPeriod4")]
    public int TimeoutsPeriod4 { get; set; }

    [DataMember(Name="timeoutsHalf1")]
    public int TimeoutsHalf1 { get; set; }

    [DataMember(Name="timeoutsHalf2")]
    public int TimeoutsHalf2 { get; set; }
    
    [DataMember(Name="timeoutsExtraTime")]
    public int TimeoutsExtraTime { get; set; }

    /// <summary>
    /// Unlike the counts, this value is text and is not parsed here.
    /// </summary>
    [DataMember(Name="timeoutsAllowed")]
    public string TimeoutsAllowed { get; set; }
}
