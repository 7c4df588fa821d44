/*
 * Models a two- or three-point field goal built from a FieldGoalModel. The constructor derives the
 * goal type, subtype, paint flag, fast-break flag and blocked flag. It then attaches any block,
 * rebound and assist as child actions, each given this shot as its parent. The paint flag is tied
 * to the goal type, so only two-pointers can change it through the setter. The display methods
 * combine these values with resource texts into long and short descriptions.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Core;
using SharedFieldGoalSubtype = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot.FieldGoalSubtype;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class FieldGoal : Shot
{
    private bool _inThePaint;
    private FieldGoalType _goalType;

    /// <summary>
    /// Setting the type to ThreePoints also clears the paint flag. Setting it back to TwoPoints
    /// does not restore that flag.
    /// </summary>
    public FieldGoalType GoalType
    {
        get => _goalType;
        internal set
        {
            _goalType = value;
            if (_goalType == FieldGoalType.ThreePoints)
            {
                _inThePaint = false;
            }
        }
    }

    public SharedFieldGoalSubtype GoalSubtype { get; }

    /// <summary>
    /// A missed shot is worth 0 points. A made shot is worth 2 if it is a two-pointer and 3
    /// otherwise, so a made three-pointer gives 3.
    /// </summary>
    public override int MadePoints
    {
        get
        {
            if (!Succeeded)
            {
                return 0;
            }

            return GoalType == FieldGoalType.TwoPoints ? 2 : 3;
        }
    }

    /// <summary>
    /// The setter ignores the value unless the shot is currently a two-pointer, so on a
    /// three-pointer the assignment has no effect.
    /// </summary>
    public bool InThePaint
    {
        get => _inThePaint;
        internal set
        {
            if (GoalType == FieldGoalType.TwoPoints)
            {
                _inThePaint = value;
            }
        }
    }

    public bool IsFastBreak { get; }

    public bool IsBlocked { get; }

    /// <summary>
    /// A scoring value of Two maps to TwoPoints, and every other scoring value maps to ThreePoints.
    /// </summary>
    public FieldGoal(FieldGoalModel fieldGoal) : base(fieldGoal)
    {
        _goalType = fieldGoal.FieldLocation.ScoringPoints == ScoringPointsDto.Two
            ? FieldGoalType.TwoPoints
            : FieldGoalType.ThreePoints;
        GoalSubtype = fieldGoal.Subtype;
        // The InThePaint and UnderBasket areas both count as in the paint. The field is set directly,
        // bypassing the setter's two-pointer check.
        _inThePaint = fieldGoal.FieldLocation.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket);
        IsFastBreak = fieldGoal.IsFastBreak;
        // The blocked flag comes from the same Block reference that adds the Block child below, so
        // the two always agree.
        IsBlocked = fieldGoal.Block is not null;

        // Children are added in this order: block, then rebound, then assist. Each child is added
        // only when its model is present.
        if (fieldGoal.Block is not null)
        {
            AddChild(new Block(fieldGoal.Block, this));
        }

        if (fieldGoal.Rebound is not null)
        {
            AddChild(new Rebound(fieldGoal.Rebound, this));
        }

        if (fieldGoal.Assist is not null)
        {
            AddChild(new Assist(fieldGoal.Assist, this));
        }
    }

    /// <summary>
    /// Fast-break, from-turnover and second-chance descriptors are joined with spaces, in that
    /// order.
    /// </summary>
    public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
    {
        var subtype = GetSubtypeDisplayString();
        var descriptors = new List<string>();
        if (IsFastBreak)
        {
            descriptors.Add(Resources.FieldGoalDescriptorFastBreak);
        }

        if (PointsFromTurnover)
        {
            descriptors.Add(Resources.FieldGoalDescriptorFromTurnover);
        }

        if (SecondChancePoints)
        {
            descriptors.Add(Resources.FieldGoalDescriptorSecondChance);
        }

        var descriptorDisplayString = string.Join(" ", descriptors);
        var fieldDescription =
            GoalType == FieldGoalType.TwoPoints ? Resources.TwoPointsShot : Resources.ThreePointsShot;
        var locationDescription = _inThePaint ? Resources.InThePaint : Resources.OutsideThePaint;
        // A made shot reads as made even if the model has a block. A shot that was not made reads
        // as blocked when a block exists, and as missed otherwise.
        var resultDescription = Succeeded ? Resources.Made : 
            IsBlocked ? Resources.FieldGoalResultBlocked : Resources.Missed;

        // Three-pointers leave out the location part. Two-pointers include it, based on the paint
        // flag.
        if (GoalType == FieldGoalType.ThreePoints)
        {
            return $"{fieldDescription} {descriptorDisplayString}, {subtype} {resultDescription}";
        }

        return $"{fieldDescription} {descriptorDisplayString} {locationDescription}, {subtype} {resultDescription}";
    }

    /// <summary>
    /// Gives one of four short codes: made or attempted, for two or for three points.
    /// </summary>
    public override string GetShortDisplayString()
    {
        if (GoalType == FieldGoalType.TwoPoints)
        {
            return Succeeded ? Resources.FieldGoal2PM : Resources.FieldGoal2PA;
        }

        return Succeeded ? Resources.FieldGoal3PM : Resources.FieldGoal3PA;
    }

    /// <summary>
    /// Subtypes with no case here, including any added later, produce an empty string in the long
    /// description.
    /// </summary>
    private string GetSubtypeDisplayString()
    {
        return GoalSubtype switch
        {
            SharedFieldGoalSubtype.AlleyOop => Resources.FieldGoalTypeAlleyOop,
            SharedFieldGoalSubtype.Dunk => Resources.FieldGoalTypeDunk,
            SharedFieldGoalSubtype.ReverseLayup => Resources.FieldGoalTypeReverseLayup,
            SharedFieldGoalSubtype.EuroStep => Resources.FieldGoalTypeEuroStep,
            SharedFieldGoalSubtype.AlleyOopDunk => Resources.FieldGoalTypeAlleyOopDunk,
            SharedFieldGoalSubtype.FadeAway => Resources.FieldGoalTypeFadeaway,
            SharedFieldGoalSubtype.JumpShot => Resources.JumpShot,
            SharedFieldGoalSubtype.Layup => Resources.FieldGoalTypeLayup,
            SharedFieldGoalSubtype.TipIn => Resources.FieldGoalTypeTipIn,
            SharedFieldGoalSubtype.TipInDunk => Resources.FieldGoalTypeTipInDunk,
            SharedFieldGoalSubtype.TipInLayup => Resources.FieldGoalTypeTipInLayup,
            SharedFieldGoalSubtype.WrongBasket => Resources.FieldGoalTypeWrongBasket,
            SharedFieldGoalSubtype.FloatingJumpShot => Resources.FieldGoalTypeFloatingJumpShot,
            SharedFieldGoalSubtype.FadeAwayJumpShot => Resources.FieldGoalTypeFadeAwayJumpShot,
            SharedFieldGoalSubtype.TurnaroundJumpShot => Resources.FieldGoalTypeTurnaroundJumpShot,
            SharedFieldGoalSubtype.StepBackJumpShot => Resources.FieldGoalTypeStepBackJumpShot,
            SharedFieldGoalSubtype.PullUpJumpShot => Resources.FieldGoalTypePullUpJUmpShot,
            SharedFieldGoalSubtype.HookShot => Resources.FieldGoalTypeHookShot,
            SharedFieldGoalSubtype.DrivingLayup => Resources.FieldGoalTypeDrivingLayup,
            _ => string.Empty
        };
    }
}
