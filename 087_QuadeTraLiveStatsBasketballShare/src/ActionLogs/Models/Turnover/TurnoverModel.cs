/*
 * A turnover parent action that owns at most one child, an optional steal. GetChildren yields the
 * steal only when one is set. RemoveChild clears it and sets NoSteal to true, so disabling the
 * steal leaves the turnover marked as having none.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

[DataContract]
public sealed class TurnoverModel : ParentGameAction
{
    [DataMember(Name = "subtype", IsRequired = true)]
    public TurnoverSubtype Subtype { get; set; }

    [DataMember(Name = "steal", IsRequired = false)]
    public StealModel? Steal { get; set; }

    [DataMember(Name = "noSteal", IsRequired = false)]
    public bool? NoSteal { get; set; }

    public override ActionType ActionType => ActionType.Turnover;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        if (Steal != null)
        {
            yield return Steal;
        }
    }

    public override void RemoveChild(ChildGameAction action)
    {
        // Matches by reference; any other child is ignored.
        if (Steal == action)
        {
            Steal = null;
            NoSteal = true;
        }
    }
}
