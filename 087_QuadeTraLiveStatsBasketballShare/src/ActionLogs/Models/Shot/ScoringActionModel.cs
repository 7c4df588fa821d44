using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

/// <summary>
/// Base class for field goals and free throws, holding assist and rebound slots and a derived point
/// value.
/// </summary>
[DataContract]
public abstract class ScoringActionModel : ParentGameAction
{
    [DataMember(IsRequired = true, Name = "succeeded")]
    public bool Succeeded { get; set; }

    [DataMember(Name = "assist")]
    public AssistModel? Assist { get; set; }

    /// <summary>
    /// Null means not yet stated; true means explicitly none, which RemoveChild sets.
    /// </summary>
    [DataMember(Name = "noAssist")]
    public bool? NoAssist { get; set; }

    [DataMember(Name = "rebound")]
    public ReboundModel? Rebound { get; set; }

    [DataMember(Name = "noRebound")]
    public bool? NoRebound { get; set; }

    /// <summary>
    /// Serialized from the subclass value: 1 for free throws, 2 or 3 for field goals.
    /// </summary>
    [DataMember(Name = "points")]
    public abstract int Points { get; }

    /// <remarks>
    /// Still used by the impact service. Should not present in the snapshot or event log
    /// receiver. Can be removed when Impact no longer requires it.
    /// </remarks>
    [DataMember(Name = "secondChancePoints")]
    public bool SecondChancePoints { get; set; }

    [DataMember(Name = "pointsFromTurnover")]
    public bool PointsFromTurnover { get; set; }
}
