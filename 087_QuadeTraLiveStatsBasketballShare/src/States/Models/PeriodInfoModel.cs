/*
 * Describes one period for serialization under DataContract names. It pairs the period's fixed
 * length with the clock still remaining, its status, and the actions that created, started and
 * finished it. FinishTime is derived and is not serialized.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

[DataContract]
public sealed class PeriodInfoModel
{
    [DataMember(Name = "period", IsRequired = true)]
    public required Period Period { get; init; }

    [DataMember(Name = "length", IsRequired = true)]
    public required TimeSpan Length { get; init; }

    /// <summary>
    /// The wire name lengthMilliseconds carries RemainingTime, not Length, whose own wire name is
    /// length; serialized data is matched on these names, so changing one alters which property it
    /// fills.
    /// </summary>
    [DataMember(Name = "lengthMilliseconds", IsRequired = true)]
    public required TimeSpan RemainingTime { get; set; }

    [DataMember(Name = "status", IsRequired = true)]
    public required PeriodStatus Status { get; set; }

    /// <summary>
    /// This is marked required for serialization but, unlike the members above, not required at
    /// construction, so it starts at the enum's default.
    /// </summary>
    [DataMember(Name = "finish", IsRequired = true)]
    public FinishStateDto Finish { get; set; }

    [DataMember(Name = "periodCreateAction", IsRequired = false)]
    public PeriodActionModel? PeriodCreateAction { get; set; }

    [DataMember(Name = "periodStartAction", IsRequired = false)]
    public PeriodActionModel? PeriodStartAction { get; set; }

    [DataMember(Name = "periodFinishAction", IsRequired = false)]
    public PeriodActionModel? PeriodFinishAction { get; set; }

    /// <summary>
    /// Zero unless the period is Finished or Confirmed. After that it reports the remaining clock
    /// at that moment, e.g. a period concluded with 0:42 left gives 0:42.
    /// </summary>
    public TimeSpan FinishTime
    {
        get
        {
            if (Status is not (PeriodStatus.Finished or PeriodStatus.Confirmed))
            {
                return TimeSpan.Zero;
            }

            return RemainingTime;
        }
    }
}
