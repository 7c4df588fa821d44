/*
 * Models a foul as a parent game action that can own up to two child actions, a FoulOn entry and
 * an OffensiveFoulTurnover entry. GetChildren yields whichever are set, FoulOn first, and
 * RemoveChild detaches them. The constructor fixes id, game time, team and court location;
 * subtype, awarded free throws and the flags are filled in afterwards through setters. The acting
 * person is stored once in Person, and the inherited Player property is a typed view over that
 * same slot.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;

[DataContract]
public sealed class FoulModel : ParentGameAction
{
    public FoulModel(int foulId,
        InGameTimeModel inGameTimeModel,
        TeamIdDto teamId,
        ActionPositionModel actionPositionViewModel)
    {
        Id = foulId;
        InGameTime = inGameTimeModel;
        TeamId = teamId;
        FieldLocation = actionPositionViewModel;
    }

    [DataMember(IsRequired = true, Name = "subtype")]
    public ActionSubtypeDto Subtype { get; set; }

    [DataMember(IsRequired = false, Name = "awardedFreeThrowsCount")]
    public AwardedFreeThrows? AwardedFreeThrowsCount { get; set; }

    [DataMember(IsRequired = false, Name = "isTeamChanged")]
    public bool IsTeamChanged { get; set; }

    [DataMember(Name = "foulOn")]
    public FoulOnModel? FoulOn { get; set; }

    [DataMember(Name = "noFoulOn")]
    public bool? NoFoulOn { get; set; }

    [DataMember(Name = "offensiveFoulTurnover")]
    public OffensiveFoulTurnoverModel? OffensiveFoulTurnover { get; set; }

    [DataMember(Name = "offensive")]
    public bool Offensive { get; set; }

    /// <summary>
    /// Reads back null whenever Person holds a PersonModelBase that is not a PlayerModel; assigning
    /// Player, including null, overwrites Person.
    /// </summary>
    public override PlayerModel? Player
    {
        get => Person as PlayerModel;
        set => Person = value;
    }

    [DataMember(IsRequired = false, Name = "person")]
    public PersonModelBase? Person { get; set; }

    [DataMember(Name = "isCompensated")]
    public bool IsCompensated { get; set; }

    [DataMember(IsRequired = false, Name = "sourceFoulId")]
    public int? SourceFoulId { get; set; }

    public override ActionType ActionType => ActionType.Foul;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        if (FoulOn != null)
        {
            yield return FoulOn;
        }

        if (OffensiveFoulTurnover != null)
        {
            yield return OffensiveFoulTurnover;
        }
    }

    /// <summary>
    /// Removal matches by reference only, so an equal but distinct instance stays in place.
    /// Dropping FoulOn also sets NoFoulOn to true, while dropping the turnover sets no flag.
    /// </summary>
    public override void RemoveChild(ChildGameAction action)
    {
        if (ReferenceEquals(FoulOn, action))
        {
            FoulOn = null;
            NoFoulOn = true;
        }

        if (ReferenceEquals(OffensiveFoulTurnover, action))
        {
            OffensiveFoulTurnover = null;
        }
    }
}
