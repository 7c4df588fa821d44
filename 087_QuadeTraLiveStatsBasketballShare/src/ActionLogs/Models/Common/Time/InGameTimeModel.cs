/*
 * Stores when an action happened: the period, the nullable time within it in milliseconds, and the
 * UTC wall-clock time. PeriodTime combines period and milliseconds into a PeriodTime value. Copy
 * builds a new Period from the same number and overtime flag. IsPeriodNumber returns false rather
 * than failing when Period is null.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

[DataContract]
public sealed class InGameTimeModel
{
    [DataMember(IsRequired = true, Name = "period")]
    public required Aggregators.Common.Period Period { get; init; }

    [DataMember(IsRequired = true, Name = "periodTimeInMilliseconds")]
    public int? PeriodTimeInMilliseconds { get; set; }

    [DataMember(IsRequired = true, Name = "actualTimeUtc")]
    public DateTime ActualTimeUtc { get; set; }

    public PeriodTime PeriodTime => new(Period, PeriodTimeInMilliseconds?.Milliseconds());

    public InGameTimeModel Copy()
    {
        return new InGameTimeModel
        {
            ActualTimeUtc = ActualTimeUtc,
            Period = new Aggregators.Common.Period(Period.Number, Period.IsOvertime),
            PeriodTimeInMilliseconds = PeriodTimeInMilliseconds
        };
    }

    public bool IsPeriodNumber(int number, bool isOvertime = false) =>
        Period is not null && Period.IsNumber(number, isOvertime);
}
