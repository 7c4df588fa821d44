/*
 * Copies match rules from the domain model into the setup message's Periods section, creating that
 * section first when it is null. Half and extra-time lengths are stored as whole minutes.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Setup;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
    public static class SetupMessageExtensions
    {
        public static void Update(this SetupMessage setupMessage, Rules rules)
        {
            if (setupMessage.Periods == null)
            {
                setupMessage.Periods = new Periods();
            }

            setupMessage.Periods.CanGameGoToExtraTime = rules.CanGameGoToExtraTime;
            // The int cast truncates, so a 15.5-minute length becomes 15. The same applies to the
            // half length below.
            setupMessage.Periods.ExtraTimeHalfLengthInMinutes = (int)rules.ExtraTimeHalfLength.TotalMinutes;
            setupMessage.Periods.HalfLengthInMinutes = (int)rules.HalfLength.TotalMinutes;
            setupMessage.Periods.NumberOfRegularTimePeriods = rules.NumberOfHalves;
        }
    }
}
