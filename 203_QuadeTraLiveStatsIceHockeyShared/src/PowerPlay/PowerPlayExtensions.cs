/*
 * Decides whether a power play opportunity overlaps the time window of an action filter. The
 * public method combines six private tests, each comparing either the first entry of the
 * opportunity's Durations (its start) or the last entry (its end) against the filter's starting or
 * ending period and game clock. Each test first checks for the same period with a clock
 * comparison, then falls back to the filter's IncludedPeriods. Two of them finally compare period
 * sequence numbers.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    public static class PowerPlayExtensions
    {
        /// <summary>
        /// With no filter or no starting clock, everything is included. Otherwise the opportunity
        /// is kept in three cases: its end falls inside the window, its start does, or it starts
        /// before and ends after the window. Durations must hold at least one entry, because both
        /// its first and last entries are read.
        /// </summary>
        public static bool PowerPlayIncludedInReports(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {
            if (filter?.StartingGameClock == null)
            {
                return true;
            }

            if (powerPlayOpportunity.IsPowerPlayEndBeforeFilterEnd(filter) && powerPlayOpportunity.IsPowerPlayEndAfterFilterStart(filter))
            {
                return true;
            }

            if (powerPlayOpportunity.IsPowerPlayStartAfterFilterStart(filter) && powerPlayOpportunity.IsPowerPlayStartBeforeFilterEnd(filter))
            {
                return true;
            }

            // An opportunity with no end period or end clock counts as ending after the filter
            // end, so an unfinished one can still be kept here or through its start.
            return powerPlayOpportunity.IsPowerPlayEndAfterFilterEnd(filter) && powerPlayOpportunity.IsPowerPlayStartBeforeFilterStart(filter);
        }

        private static bool IsPowerPlayStartAfterFilterStart(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {
            // Example: a filter starting at 10:00 and an opportunity starting at 08:00 in the same
            // period gives true, since 10:00 is at or above 08:00.
            if (filter.StartingPeriodId == powerPlayOpportunity.Durations[0].StartPeriodId
                && filter.StartingGameClock >= powerPlayOpportunity.Durations[0].StartGameClock)
            {
                return true;
            }

            // In any other case the start passes only when its period is in IncludedPeriods and is
            // not the filter's starting period.
            if (filter.IncludedPeriods.ContainsKey(powerPlayOpportunity.Durations[0].StartPeriodId))
            {
                return filter.StartingPeriodId != powerPlayOpportunity.Durations[0].StartPeriodId;
            }

            return false;
        }

        private static bool IsPowerPlayEndBeforeFilterEnd(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {
            // An end with no period or clock cannot be placed against the window, so this test
            // fails and the other cases decide. The later Guid cast relies on this early return.
            if (powerPlayOpportunity.Durations.Last().EndPeriodId == null
                || powerPlayOpportunity.Durations.Last().EndGameClock == null)
            {
                return false;
            }

            if (filter.EndingPeriodId == powerPlayOpportunity.Durations.Last().EndPeriodId
                && (filter.EndingGameClock <= powerPlayOpportunity.Durations.Last().EndGameClock))
            {
                return true;
            }

            if (filter.IncludedPeriods.ContainsKey((Guid)powerPlayOpportunity.Durations.Last().EndPeriodId))
            {
                return filter.EndingPeriodId != powerPlayOpportunity.Durations.Last().EndPeriodId;
            }

            return false;
        }

        private static bool IsPowerPlayEndAfterFilterStart(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {

            if (powerPlayOpportunity.Durations.Last().EndPeriodId == null
                || powerPlayOpportunity.Durations.Last().EndGameClock == null)
            {
                return false;
            }

            if (filter.StartingPeriodId == powerPlayOpportunity.Durations.Last().EndPeriodId
                && filter.StartingGameClock >= powerPlayOpportunity.Durations.Last().EndGameClock)
            {
                return true;
            }

            if (filter.IncludedPeriods.ContainsKey((Guid)powerPlayOpportunity.Durations.Last().EndPeriodId))
            {
                return filter.StartingPeriodId != powerPlayOpportunity.Durations.Last().EndPeriodId;
            }

            return false;
        }

        private static bool IsPowerPlayStartBeforeFilterEnd(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {
            // Written as a single expression with the same shape as the other tests. The start
            // passes if the filter's ending clock is at or below the start clock in the same
            // period, or if the start period is included and differs from the filter's ending
            // period.
            return (filter.EndingPeriodId == powerPlayOpportunity.Durations[0].StartPeriodId && filter.EndingGameClock <= powerPlayOpportunity.Durations[0].StartGameClock) 
                || (filter.IncludedPeriods.ContainsKey(powerPlayOpportunity.Durations[0].StartPeriodId) && filter.EndingPeriodId != powerPlayOpportunity.Durations[0].StartPeriodId);
        }

        private static bool IsPowerPlayStartBeforeFilterStart(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {
            if (filter.StartingPeriodId == powerPlayOpportunity.Durations[0].StartPeriodId
                && filter.StartingGameClock <= powerPlayOpportunity.Durations[0].StartGameClock)
            {
                return true;
            }

            // A start in an included period that failed the same-period clock check is not treated
            // as before the filter start. Only periods outside IncludedPeriods reach the
            // sequence-number comparison.
            if (filter.IncludedPeriods.ContainsKey(powerPlayOpportunity.Durations[0].StartPeriodId))
            {
                return false;
            }

            return filter.StartingPeriodSequenceNumber >= powerPlayOpportunity.Durations[0].StartPeriodSequenceNumber;
        }

        private static bool IsPowerPlayEndAfterFilterEnd(this PowerPlayOpportunity powerPlayOpportunity, ActionFilter filter)
        {

            if (powerPlayOpportunity.Durations.Last().EndPeriodId == null
                || powerPlayOpportunity.Durations.Last().EndGameClock == null)
            {
                return true;
            }

            if (filter.EndingPeriodId == powerPlayOpportunity.Durations.Last().EndPeriodId
                && filter.EndingGameClock >= powerPlayOpportunity.Durations.Last().EndGameClock)
            {
                return true;
            }

            if (filter.IncludedPeriods.ContainsKey((Guid)powerPlayOpportunity.Durations.Last().EndPeriodId))
            {
                return false;
            }

            // Outside IncludedPeriods, order is judged by period sequence number alone. For
            // example, a filter ending in sequence 2 against an end in sequence 3 gives true.
            return filter.EndingPeriodSequenceNumber <= powerPlayOpportunity.Durations.Last().EndPeriodSequenceNumber;
        }
    }
}
