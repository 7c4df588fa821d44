/*
 * Holds two small filters nested in GameValue, each of which reads only its own public fields, so
 * callers set those fields before calling the check method. One keeps the penalty, booking, goal
 * and shootout containers in a given phase that have no VAR link, or whose VAR points at a chosen
 * action id. The other matches phase-start containers by phase type.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        private enum GoalHandlingAction
        {
            Add,
            Remove
        }

        private sealed partial class PhaseActionFilter
        {
            public Phase phase;
            public int actionId;
            public bool includeLinkedToSelf;

            internal bool IsUnlinkedInPhase(ActionContainer c)
            {
                // Only containers in the filter's phase are examined further, and every other
                // container returns false.
                if (c.GameTime?.Phase == phase)
                {
                    // && binds tighter than ||, so this passes with no VAR, or when
                    // includeLinkedToSelf is set and Var.Id equals actionId; e.g. actionId 7 with
                    // Var.Id 7 passes only if includeLinkedToSelf is true.
                    if (c is PenaltyContainer p && (p.Penalty.Var == null || includeLinkedToSelf && p.Penalty.Var?.Id == actionId))
                    {
                        return true;
                    }

                    if (c is BookingContainer b && (b.Booking.Var == null || includeLinkedToSelf && b.Booking.Var?.Id == actionId))
                    {
                        return true;
                    }

                    if (c is GoalContainer o && (o.Goal.Var == null || includeLinkedToSelf && o.Goal.Var?.Id == actionId))
                    {
                        return true;
                    }

                    // Any other container type in the phase ends here and returns false.
                    return c is PenaltyShootoutContainer s && (s.PenaltyShootoutKick.Var == null || (includeLinkedToSelf && s.PenaltyShootoutKick.Var?.Id == actionId));
                }

                return false;
            }
        }

        private sealed class PhaseStartFilter
        {
            public Phase phase;

            internal bool HasSamePhaseType(PhaseStartContainer p)
            {
                // Only Type is compared, so every start of the same phase type matches whatever
                // the Phase's other fields hold.
                return p.Start?.GameTime.Phase.Type == phase.Type;
            }
        }
    }
}
