/*
 * Checks penalty actions for two kinds of error and keeps their flags in step with the current
 * action log. One pass flags penalties holding a minor, major or misconduct foul that has no foul
 * type. The other flags penalties whose power-play fouls point at foul-serve start or end actions
 * that are not in the log. Each check adds a flag only when it is absent, removes it once the
 * error is gone, and returns just the penalties it changed.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    internal class PenaltyValidator : ValidatorBase<PenaltyAction>
    {
        protected override IEnumerable<IFlaggableGameAction> Validate(IEnumerable<PenaltyAction> penaltyActions)
        {
            var updatedActions = penaltyActions.ToList();
            var allErrors = new List<PenaltyAction>();

            // A penalty changed by both checks appears twice in this list; ValidationService
            // removes the repeat by Id.
            allErrors.AddRange(ValidateFoulType(updatedActions));
            allErrors.AddRange(ValidateStartAndEnd(updatedActions));

            return allErrors;
        }

        private IEnumerable<PenaltyAction> ValidateFoulType(IEnumerable<PenaltyAction> penaltyActions)
        {
            var updatedActions = new List<PenaltyAction>();

            foreach (var penaltyAction in penaltyActions)
            {
                var isDirty = false;
                var hasAnomalyFlag = penaltyAction.Flags.Any(x => x.Message == ValidationErrors.FoulHasNoFoulType);


                // With no fouls there is nothing to check, so any stale flag is dropped and the
                // penalty is reported as changed.
                if (penaltyAction.Fouls == null)
                {
                    if (hasAnomalyFlag)
                    {
                        penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.FoulHasNoFoulType);
                        updatedActions.Add(penaltyAction);
                    }

                    continue;
                }

                // Fouls of other penalty types may lack a foul type without being flagged.
                var foulsWithoutType = penaltyAction.Fouls
                    .Any(x => x.PenaltyType.In(PenaltyType.Minor, PenaltyType.Major, PenaltyType.Misconduct) &&
                              x.FoulType == null);

                if (foulsWithoutType && !hasAnomalyFlag)
                {
                    penaltyAction.Flags.Add(new Flag
                    {
                        FlagType = FlagType.Error,
                        Message = ValidationErrors.FoulHasNoFoulType
                    });
                    isDirty = true;
                }

                if (!foulsWithoutType && hasAnomalyFlag)
                {
                    penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.FoulHasNoFoulType);
                    isDirty = true;
                }

                if (isDirty)
                    updatedActions.Add(penaltyAction);
            }

            return updatedActions;
        }


        private List<PenaltyAction> ValidateStartAndEnd(IEnumerable<PenaltyAction> penaltyActions)
        {
            var updatedActions = penaltyActions.ToList();
            var changedActions = new List<PenaltyAction>();
            // Whether the log already holds a game end decides which fouls must have their serve
            // actions.
            var hasEndAction = FlaggableGameActions.Any(x => x is GameEndAction);

            foreach (var penaltyAction in updatedActions)
            {
                var isDirty = false;
                var hasMissingStartAnomaly = penaltyAction.Flags.Any(x => x.Message == ValidationErrors.MissingFoulStart);
                var hasMissingEndAnomaly = penaltyAction.Flags.Any(x => x.Message == ValidationErrors.MissingFoulEnd);


                // This is the same clean-up as in ValidateFoulType, but it covers both serve
                // flags.
                if (penaltyAction.Fouls == null)
                {
                    if (hasMissingStartAnomaly)
                    {
                        penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.MissingFoulStart);
                        isDirty = true;
                    }

                    if (hasMissingEndAnomaly)
                    {
                        penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.MissingFoulEnd);
                        isDirty = true;
                    }

                    if (isDirty)
                        changedActions.Add(penaltyAction);

                    continue;
                }

                // Before the game end, only inserted fouls that start a power play are checked;
                // after it, every power-play foul is. A foul whose StartsPowerPlay is false never
                // needs serve actions.
                var powerPlayFouls = !hasEndAction
                    ? penaltyAction.Fouls.Where(x => x.IsInserted && x.StartsPowerPlay).ToList()
                    : penaltyAction.Fouls.Where(x => x.StartsPowerPlay).ToList();

                // All on an empty list is true, so a penalty with no qualifying fouls gets neither
                // flag. For two power-play fouls where one FoulServeStartId matches no action Id,
                // missingFoulStarts is true.
                var missingFoulStarts = !powerPlayFouls.All(x => FlaggableGameActions.Any(y => y.Id == x.FoulServeStartId));
                var missingFoulEnds = !powerPlayFouls.All(x => FlaggableGameActions.Any(y => y.Id == x.FoulServeEndId));

                if (missingFoulStarts && !hasMissingStartAnomaly)
                {
                    penaltyAction.Flags.Add(new Flag
                    {
                        FlagType = FlagType.Error,
                        Message = ValidationErrors.MissingFoulStart
                    });
                    isDirty = true;
                }
                else if (!missingFoulStarts && hasMissingStartAnomaly)
                {
                    penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.MissingFoulStart);
                    isDirty = true;
                }

                // The end check is independent of the start check, so a penalty can carry both
                // flags at once.
                if (missingFoulEnds && !hasMissingEndAnomaly)
                {
                    penaltyAction.Flags.Add(new Flag
                    {
                        FlagType = FlagType.Error,
                        Message = ValidationErrors.MissingFoulEnd
                    });
                    isDirty = true;
                }
                else if (!missingFoulEnds && hasMissingEndAnomaly)
                {
                    penaltyAction.Flags.RemoveAll(x => x.Message == ValidationErrors.MissingFoulEnd);
                    isDirty = true;
                }

                if (isDirty)
                    changedActions.Add(penaltyAction);
            }

            // Each changed penalty appears here once, whether one or both flags changed.
            return changedActions;
        }
    }
}
