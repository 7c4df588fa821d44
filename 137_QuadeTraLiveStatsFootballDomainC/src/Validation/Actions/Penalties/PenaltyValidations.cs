/*
 * Holds the static penalty rules shared by the command validations. The rules check whether a shot
 * outcome zone fits an outcome, whether the save flag fits an outcome, and whether a reason allows
 * a foul against a player. Each method returns nothing on success and throws an error-coded
 * exception with a resource message on failure.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using Resources = QuadeTra.LiveStats.Football.Domain.Properties.Resources;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    public static class PenaltyValidations
    {
        /// <summary>
        /// A zone is required first, and then zones that contradict the outcome are refused. For
        /// example, Goal with WoodworkTop throws, ShotOff with WoodworkTop passes, and ShotOff with
        /// GoalNetTopLeft throws.
        /// </summary>
        public static void ValidateOutcomeLocation(PenaltyOutcome? outcome, ShotOutcomeZone? section)
        {
            // A caller that passes a null section always gets the missing-zone error here,
            // whatever the outcome.
            if (!section.HasValue)
                throw ErrorCodes.Penalty.OutcomeZoneMustBeSpecified.Exception(Resources.Fixture_AssignPenaltyOutcomeLocation_Outcome_zone_must_be_speficied);

            // Goal and ShotOn refuse the woodwork and out zones in the first list. ShotOff refuses
            // the goal net zones in the second list. Any other outcome, or a null one,
            // accepts every zone.
            switch (outcome)
            {
                // The message is formatted with the zone as its first argument and the outcome as
                // its second.
                case PenaltyOutcome.Goal or PenaltyOutcome.ShotOn when section.In(
                    ShotOutcomeZone.WoodworkLeft,
                    ShotOutcomeZone.WoodworkTop,
                    ShotOutcomeZone.WoodworkRight,
                    ShotOutcomeZone.OutLeft,
                    ShotOutcomeZone.OutLeftTop,
                    ShotOutcomeZone.OutTop,
                    ShotOutcomeZone.OutRightTop,
                    ShotOutcomeZone.OutRight
                ):
                    throw ErrorCodes.Penalty.PenaltyInvalidOutcomeZone.Exception(string.Format(
                        Resources.Fixture_AssignPenaltyOutcomeLocation_Cannot_assign_outcome_zone__0__for__1__penalty,
                        section, outcome));
                case PenaltyOutcome.ShotOff when section.In(
                    ShotOutcomeZone.GoalNetTopLeft,
                    ShotOutcomeZone.GoalNetTopCenter,
                    ShotOutcomeZone.GoalNetTopRight,
                    ShotOutcomeZone.GoalNetBottomLeft,
                    ShotOutcomeZone.GoalNetBottomCenter,
                    ShotOutcomeZone.GoalNetBottomRight
                ):
                    throw ErrorCodes.Penalty.OutcomeZoneMustBeSpecified.Exception(string.Format(
                        Resources.Fixture_AssignPenaltyOutcomeLocation_Cannot_assign_outcome_zone__0__for__1__penalty,
                        section,
                        outcome));
            }
        }

        /// <summary>
        /// ShotOn must be saved and Goal must not be; any other outcome, or null, allows either
        /// value.
        /// </summary>
        public static void ValidateSave(PenaltyOutcome? outcome, bool wasSaved)
        {
            // For example, ShotOn with wasSaved false throws, Goal with wasSaved true throws, and
            // ShotOff passes with either value.
            switch (outcome)
            {
                case PenaltyOutcome.ShotOn:
                    if (!wasSaved) throw ErrorCodes.Penalty.OnTargetPenaltyMustBeSaved.Exception(Resources.Fixture_AssignPenaltySave_On_target_penalty_must_be_saved);
                    break;
                case PenaltyOutcome.Goal:
                    if (wasSaved) throw ErrorCodes.Penalty.PenaltyGoalSaved.Exception(Resources.Fixture_AssignPenaltySave_Penalty_goal_cannot_be_saved);
                    break;
            }
        }

        /// <summary>
        /// Only Foul passes. A null reason is refused and shown under the None resource text.
        /// </summary>
        public static void ValidateCanAssignFoulAgainstPlayer(PenaltyReason? reason)
        {
            // The lifted nullable comparison treats null as not equal to Foul, so a null reason
            // enters this branch.
            if (reason != PenaltyReason.Foul)
            {
                // The message shows the enum name of the rejected reason, falling back to the None
                // resource text for null.
                string displayReason = reason?.ToString() ?? Resources.None;
                var message = string.Format(Resources.AssignPenaltyFoulAgainstPlayerCommandValidation_CanAssignFoulAgainstPlayer_Cannot_assign_foul_against_player_then_reason_is__0_, displayReason);
                throw ErrorCodes.Penalty.CannotAssignFoulAgainstPlayerAccordingToReasonValue.Exception(message);
            }
        }
    }
}
