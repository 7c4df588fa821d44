/*
 * Records one substitution entry for a player as a parent action that never owns children. The
 * constructor sets IsOut to true only when the type is Out, and it takes TeamId from the player,
 * so the player must be non-null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using SubstitutionTypeDto = QuadeTra.LiveStats.Basketball.DataContracts.SubstitutionTypeDto;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;

[DataContract]
public sealed class SubstitutionModel : ParentGameAction
{
    public SubstitutionModel(Guid substitutionGroupId,
        int substitutionId,
        InGameTimeModel inGameTimeViewModel,
        SubstitutionTypeDto substitutionType,
        PlayerModel player)
    {
        Id = substitutionId;
        InGameTime = inGameTimeViewModel;
        SubstitutionGroupId = substitutionGroupId;
        SubstitutionType = substitutionType;
        IsOut = substitutionType == SubstitutionTypeDto.Out;
        TeamId = player.TeamId;
        Player = player;
    }

    /// <summary>
    /// Get-only and without DataMember, so it is fixed at construction and sits outside the data
    /// contract.
    /// </summary>
    public Guid SubstitutionGroupId { get; }

    /// <remarks>
    /// Still used by the impact service. Should not present in the snapshot or event log
    /// receiver. Can be removed when Impact no longer requires it.
    /// </remarks>
    [DataMember(IsRequired = true, Name = "substitutionType")]
    public SubstitutionTypeDto SubstitutionType { get; set; }

    /// <summary>
    /// Derived from SubstitutionType only in the constructor. Setting either property later does
    /// not update the other.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isOut")]
    public bool IsOut { get; set; }

    public override ActionType ActionType => ActionType.Substitution;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        return Array.Empty<ChildGameAction>();
    }

    public override void RemoveChild(ChildGameAction action)
    {
    }
}
