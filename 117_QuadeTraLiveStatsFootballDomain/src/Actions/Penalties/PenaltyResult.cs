/*
 * Holds a penalty's result: the outcome, the zone and point where the shot ended, the retake
 * count, whether it was saved, and goal confirmation. The static validators let a caller check a
 * proposed outcome, zone or save before applying it, and the instance versions check against the
 * current outcome. ResetResult, SetOutcome and SetRetake then change the state. The last two clear
 * the zone when it may no longer fit and reset confirmation. ValidateGoalConfirmation is the guard
 * to run before IsPenaltyGoalConfirmed is set to true.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Penalties;

internal class PenaltyResult
{
    public PenaltyOutcome? Outcome { get; private set; }
    public ShotOutcomeZone? Section { get; private set; }
    public Location? LocationWithinSection { get; private set; }
    public int TimesRetaken { get; private set; }
    public bool IsPenaltyGoalConfirmed { get; set; }
    public bool? WasSaved { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Replaces every field at once and does not validate them. A goal outcome is treated as
    /// already confirmed; any other outcome is unconfirmed.
    /// </summary>
    public void ResetResult(PenaltyOutcome? outcome, ShotOutcomeZone? zone, Location? locationWithinZone, int timesRetaken,
        bool wasSaved, string description)
    {
        Outcome = outcome;
        Section = zone;
        LocationWithinSection = locationWithinZone;
        TimesRetaken = timesRetaken;
        WasSaved = wasSaved;
        IsPenaltyGoalConfirmed = outcome == PenaltyOutcome.Goal;
        Description = description;
    }

    public void ValidateOutcomeLocation(ShotOutcomeZone? section)
    {
        ValidateOutcomeLocation(Outcome, section);
    }

    public static void ValidateOutcomeLocation(PenaltyOutcome? outcome, ShotOutcomeZone? section)
    {
        // A missing zone is rejected before any outcome is looked at.
        if (section == null)
            throw ErrorCodes.Penalty.CannotAssignPenaltyOutcomeLocationForOffTarget.Exception(
                Properties.Resources.Fixture_AssignPenaltyOutcomeLocation_Outcome_zone_must_be_speficied);

       // Goal and ShotOn may not land on the woodwork or outside zones. ShotOff may not land in a
       // goal net zone. Every other pairing passes, including a null outcome.
       if ((outcome == PenaltyOutcome.Goal || outcome == PenaltyOutcome.ShotOn) 
            && section.In(ShotOutcomeZone.WoodworkLeft, ShotOutcomeZone.WoodworkTop, ShotOutcomeZone.WoodworkRight, ShotOutcomeZone.OutLeft, 
                ShotOutcomeZone.OutLeftTop, ShotOutcomeZone.OutTop, ShotOutcomeZone.OutRightTop, ShotOutcomeZone.OutRight))
            throw ErrorCodes.Penalty.CannotAssignPenaltyOutcomeLocationForOnTargetOrMade
                .Exception(string.Format(Properties.Resources.Fixture_AssignPenaltyOutcomeLocation_Cannot_assign_outcome_zone__0__for__1__penalty, section, outcome!));

        if(outcome == PenaltyOutcome.ShotOff && section.In(ShotOutcomeZone.GoalNetBottomCenter, ShotOutcomeZone.GoalNetTopCenter, ShotOutcomeZone.GoalNetBottomLeft, 
               ShotOutcomeZone.GoalNetTopLeft, ShotOutcomeZone.GoalNetBottomRight, ShotOutcomeZone.GoalNetTopRight))
            throw ErrorCodes.Penalty.CannotAssignPenaltyOutcomeLocationForOffTarget
                .Exception(string.Format(Properties.Resources.Fixture_AssignPenaltyOutcomeLocation_Cannot_assign_outcome_zone__0__for__1__penalty, section, outcome!));
    }

    public void SetOutcomeLocation(ShotOutcomeZone zone, Location locationWithinZone)
    {
        Section = zone;
        LocationWithinSection = locationWithinZone;
    }

    public void SetOutcome(PenaltyOutcome newOutcome)
    {
        // The zone is kept only when the outcome is unchanged or moves between Goal and ShotOn,
        // which accept the same zones. For example, Goal to ShotOn keeps the zone, while ShotOn to
        // ShotOff drops it.
        if (Section != null && !(newOutcome is PenaltyOutcome.Goal or PenaltyOutcome.ShotOn && Outcome.In(PenaltyOutcome.Goal, PenaltyOutcome.ShotOn) || newOutcome == Outcome))
            DropGoalNetLocation();
        // Confirmation is cleared on every outcome change, even when the new outcome is Goal.
        IsPenaltyGoalConfirmed = false;
        Outcome = newOutcome;
    }

    public void SetRetake()
    {
        // The counter goes up, and outcome, save, confirmation and zone are cleared, so the next
        // attempt starts empty.
        TimesRetaken++;
        IsPenaltyGoalConfirmed = false;
        WasSaved = null;
        Outcome = null;
        DropGoalNetLocation();
    }

    public void ValidateSave(bool wasSaved)
    {
        ValidateSave(Outcome, wasSaved);
    }

    public static void ValidateSave(PenaltyOutcome? outcome, bool wasSaved)
    {
        // A goal must not be saved and an on-target shot must be saved. ShotOff or no outcome
        // accepts either value.
        switch (outcome)
        {
            case PenaltyOutcome.Goal when wasSaved:
                throw ErrorCodes.Penalty.PenaltyGoalCannotBeSaved.Exception(
                    Properties.Resources.Fixture_AssignPenaltySave_Penalty_goal_cannot_be_saved);
            case PenaltyOutcome.ShotOn when !wasSaved:
                throw ErrorCodes.Penalty.OnTargetPenaltyShotMustBeSaved.Exception(
                    Properties.Resources.Fixture_AssignPenaltySave_On_target_penalty_must_be_saved);
        }
    }

    public void ValidateGoalConfirmation()
    {
        // Confirmation needs a Goal outcome and is allowed only once, until SetOutcome, SetRetake
        // or ResetResult changes the flag again.
        if (Outcome != PenaltyOutcome.Goal)
            throw ErrorCodes.Penalty.CannotConfirmGoalOfMissedPenalty.Exception(
                Properties.Resources.Fixture_ConfirmPenaltyGoal_Cannot_confirm_goal_of_missed_penalty_);
        if (IsPenaltyGoalConfirmed)
            throw ErrorCodes.Penalty.PenaltyGoalAlreadyConfirmed.Exception(
                Properties.Resources.Fixture_ConfirmPenaltyGoal_Cannot_confirm_penalty_goal_it_is_already_confirmed);
    }

    /// <summary>
    /// Clears the zone and the point within it together, so neither is left without the other.
    /// </summary>
    private void DropGoalNetLocation()
    {
        Section = null;
        LocationWithinSection = null;
    }
}
