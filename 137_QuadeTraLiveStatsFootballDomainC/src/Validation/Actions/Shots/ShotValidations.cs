/*
 * Static rules that compare a shot's outcome with its zone and save flags. Each throws a coded
 * exception from the Shots error codes when a combination is not allowed. They are called both
 * with command values and with values read from logged shots.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public static class ShotValidations
    {
        /// <summary>
        /// A null outcome throws only when a zone is given.
        /// </summary>
        public static void ValidateOutcomeZone(ShotOutcomeZone? zone, ShotOutcome? outcome)
        {
            // The flag is true only when the zone is one of the six goal-net zones.
            bool isOutcomeWithZone = zone.In(ShotOutcomeZone.GoalNetTopCenter, ShotOutcomeZone.GoalNetTopLeft,
                ShotOutcomeZone.GoalNetTopRight, ShotOutcomeZone.GoalNetBottomLeft, ShotOutcomeZone.GoalNetBottomCenter, ShotOutcomeZone.GoalNetBottomRight);
                switch (outcome)
            {
                // For example, OffTarget with GoalNetTopLeft throws, and so does OnTarget with a
                // zone outside the goal net.
                case ShotOutcome.OffTarget when isOutcomeWithZone:
                case ShotOutcome.OnTarget when !isOutcomeWithZone:
                    throw ErrorCodes.Shots.OutcomeZoneIsNotAssociatedWithTheShotOutcome
                        .Exception(Resources.ShotAction_ValidateOutcomeZone_Shot_outcome_zone_is_not_supported_for_the_shot_outcome);
                // A blocked shot may not have any zone at all, goal-net or not.
                case ShotOutcome.Blocked when zone.HasValue:
                    throw ErrorCodes.Shots.CannotSetZoneForBlockedShot
                        .Exception(Resources.ShotAction_ValidateOutcomeZone_Cannot_assign_shot_outcome_zone_for_blocked_shots_);
                // A zone cannot come before an outcome. A null outcome with a null zone passes,
                // and outcomes with no matching case pass too.
                case null when zone.HasValue:
                    throw ErrorCodes.Shots.CannotSetZoneWhenTheOutcomeIsNull
                        .Exception(Resources.Shot_outcome_zone_cannot_be_set_before_shot_outcome_is_set);
            }
        }

        public static void ValidateShotSave(bool? wasSaved, ShotOutcome? outcome)
        {
            // No save information means there is nothing to check.
            if (wasSaved == null)
            {
                return;
            }

            // Only a saved blocked shot is rejected; Blocked with wasSaved false passes.
            if (outcome == ShotOutcome.Blocked && wasSaved.Value)
            {
                throw ErrorCodes.Shots.CannotAllocateSavedOnBlockedShots
                    .Exception(Resources.Fixture_AssignSaveOnShot_Blocked_shots_cannot_be_saved_);
            }
        }

        public static void ValidateOffTargetHasNoSave(ShotOutcome? outcome, bool? wasSaved, bool isTeamSave)
        {
            // For example, OffTarget with isTeamSave true throws even when wasSaved is null, while
            // OffTarget with wasSaved false and no team save passes.
            if (outcome == ShotOutcome.OffTarget && (isTeamSave || wasSaved == true))
            {
                throw ErrorCodes.Shots.CannotAllocateSavedToOffTartgetShot
                    .Exception(Resources.AltavanAssignSaveOnShotCommandValidation_ValidateShotSave_Off_target_shot_cannot_have_any_saves_allocated_to_it_);
            }
        }
    }
}
