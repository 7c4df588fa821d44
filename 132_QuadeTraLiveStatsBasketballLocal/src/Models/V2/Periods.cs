/*
 * Period structure of a game: how many periods there are and how long they last, whether extra
 * time is allowed and its length, and the break lengths. Every value is nullable, so an absent key
 * stays distinct from zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Periods
{
    [DataMember(Name = "numberOfPeriods")]
    public int? NumberOfPeriods { get; set; }

    [DataMember(Name = "periodLength")]
    public int? PeriodLength { get; set; }

    [DataMember(Name = "extraTime")]
    public bool? ExtraTime { get; set; }

    [DataMember(Name = "extraTimeLength")]
    public int? ExtraTimeLength { get; set; }

    [DataMember(Name = "breakPeriod")]
    public int? BreakPeriod { get; set; }

    [DataMember(Name = "breakHalfTime")]
    public int? BreakHalfTime { get; set; }
}
