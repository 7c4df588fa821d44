/*
 * Defines the serialized base shape for logged game actions, a comparer that orders actions by
 * game time, and a scoring base that adds a success flag. Derived actions pass an id and game time
 * up through the chained protected constructors. Actions built from another action, such as a
 * foul-on or a steal, call CopyCommonAttributes to take that action's time, location and team. The
 * KnownType list lets the data contract serializer read and write these subtypes wherever an
 * ActionViewModel is declared.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Participation;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;

[DataContract]
[KnownType(typeof(SubstitutionViewModel))]
[KnownType(typeof(AssistViewModel))]
[KnownType(typeof(BlockViewModel))]
[KnownType(typeof(FoulViewModel))]
[KnownType(typeof(FoulOnViewModel))]
[KnownType(typeof(FreeThrowViewModel))]
[KnownType(typeof(JumpBallViewModel))]
[KnownType(typeof(JumpBallSituationViewModel))]
[KnownType(typeof(ReboundViewModel))]
[KnownType(typeof(StealViewModel))]
[KnownType(typeof(TurnoverViewModel))]
[KnownType(typeof(FieldGoalViewModel))]
[KnownType(typeof(ParticipationViewModel))]
public class ActionViewModel : IIdentifiable<int>
{
    [DataMember(IsRequired = true, Name = "id")]
    public int Id { get; set; }
    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(IsRequired = false, Name = "player")]
    public virtual PlayerViewModel Player { get; set; }
    [DataMember(IsRequired = false, Name = "fieldLocation")]
    public virtual ActionPositionViewModel FieldLocation { get; set; }
    [DataMember(IsRequired = true, Name = "inGameTime")]
    public InGameTimeViewModel InGameTime { get; set; }
    [DataMember(IsRequired = true, Name = "flags")]
    public FlagViewModel[] Flags { get; set; }

    protected ActionViewModel() { }

    protected ActionViewModel(int id) : this()
    {
        Id = id;
    }

    protected ActionViewModel(int id, InGameTimeViewModel gameTime) : this(id)
    {
        InGameTime = gameTime;
    }

    /// <summary>
    /// Back-reference to the container wrapping this action. It has no DataMember, so it is not
    /// serialized. The fighting-foul model fills it lazily in WrapInContainer.
    /// </summary>
    internal GameActionContainerViewModel Container { get; set; }

    /// <summary>
    /// Takes time and location from a related action and sets the team to the same side, or to
    /// masterAction.TeamId.Opponent() when isTeamOpposite is true. masterAction.InGameTime must be
    /// non-null because Copy is called on it unconditionally, while a missing FieldLocation stays
    /// null.
    /// </summary>
    internal void CopyCommonAttributes(ActionViewModel masterAction, bool isTeamOpposite)
    {
        InGameTime = masterAction.InGameTime.Copy();
        FieldLocation = masterAction.FieldLocation?.Copy();
        TeamId = isTeamOpposite ? masterAction.TeamId.Opponent() : masterAction.TeamId;
    }
}

public sealed class ActionViewModelComparer : IComparer<ActionViewModel>
{
    /// <summary>
    /// Orders nulls first, then regulation periods before overtime periods, then by period number
    /// within the same kind. Within one period the larger PeriodTimeInMilliseconds comes first: for
    /// two period-2 actions with x at 300000 and y at 120000, the result is 120000 - 300000 =
    /// -180000, so x sorts first.
    /// </summary>
    public int Compare(ActionViewModel x, ActionViewModel y)
    {
        if (ReferenceEquals(x, y)) { return 0; }

        if (x is null) { return -1; }
        if (y is null) { return 1; }

        if (x.InGameTime.Period.IsOvertime == y.InGameTime.Period.IsOvertime)
        {
            var result =
                x.InGameTime.Period.Number - y.InGameTime.Period.Number;

            if (result == 0)
            {
                // If either action lacks a period time, the two compare as equal within the
                // period.
                if (x.InGameTime.PeriodTimeInMilliseconds.HasValue && y.InGameTime.PeriodTimeInMilliseconds.HasValue)
                {
                    result = y.InGameTime.PeriodTimeInMilliseconds.Value - x.InGameTime.PeriodTimeInMilliseconds.Value;
                }
            }

            return result;
        }

        // The kinds differ here, so the overtime action sorts after the regulation one.
        return x.InGameTime.Period.IsOvertime ? 1 : -1;
    }
}

[DataContract]
[KnownType(typeof(FreeThrowViewModel))]
[KnownType(typeof(FieldGoalViewModel))]
public class ScoringActionViewModel : ActionViewModel
{
    /// <summary>
    /// Whether the attempt scored; FieldGoalViewModel reads it to compute the points made.
    /// </summary>
    [DataMember(IsRequired = true, Name = "succeeded")]
    public bool Succeeded { get; set; }

    protected ScoringActionViewModel()
    {
    }

    protected ScoringActionViewModel(int id) : base(id)
    {
    }

    protected ScoringActionViewModel(int id, InGameTimeViewModel gameTime) : base(id, gameTime)
    {
    }

    protected ScoringActionViewModel(int id, InGameTimeViewModel gameTime, bool succeeded) : base(id, gameTime)
    {
        Succeeded = succeeded;
    }
}
