/*
 * Turns aggregated goalie substitutions into the goalie-in block. Each substitution becomes a
 * PakGoalieSubstitution through Create, and a record from CreateEmpty is placed first, so
 * NumberOfRecords is the input count plus one. Both constructors are private, so the two static
 * factories are the only way to build a record, and no record changes once built.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using TeamAdvantageType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.TeamAdvantage;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class PakGoalieSubstitutionsBlock
    {
        public string Header { get; }

        public PakGoalieSubstitution[] GoalieSubstitutions { get; }

        public short NumberOfRecords => (short)GoalieSubstitutions.Length;

        public PakGoalieSubstitutionsBlock(IEnumerable<AggregatedGoalieSubstitution> goalieSubstitutions)
        {
            Header = "GINS    ";

            // With two substitutions the array holds three records, with the empty one at index 0.
            GoalieSubstitutions = goalieSubstitutions.Select(PakGoalieSubstitution.Create)
                .Prepend(PakGoalieSubstitution.CreateEmpty())
                .ToArray();
        }

        public class PakGoalieSubstitution
        {
            public short TeamAdvantage { get; }

            public string JerseyNumber { get; }

            public short PeriodNumber { get; }

            public short Minutes { get; }

            public short Seconds { get; }

            public static PakGoalieSubstitution Create(AggregatedGoalieSubstitution goalieSubstitution)
            {
                // Home maps to Home, and every other value is written as Away.
                var teamAdvantage = goalieSubstitution.TeamAdvantage == TeamAdvantageType.Home
                    ? (short)TeamAdvantageType.Home
                    : (short)TeamAdvantageType.Away;

                // A null jersey number is written as the literal "TM". A present one goes through
                // GetSubstringFilledIfShorterOrNull at width 2 with a space as the filler.
                var jerseyNumber = goalieSubstitution.GoalieJerseyNumber?
                                       .GetSubstringFilledIfShorterOrNull(2, ' ')
                                   ?? "TM";

                var periodNumber = (short)goalieSubstitution.PeriodSequenceNumber;
                var minutes = (short)goalieSubstitution.GameClock.Minutes;
                var seconds = (short)goalieSubstitution.GameClock.Seconds;

                return new PakGoalieSubstitution(teamAdvantage, jerseyNumber, periodNumber, minutes, seconds);
            }

            public static PakGoalieSubstitution CreateEmpty()
            {
                return new PakGoalieSubstitution();
            }

            private PakGoalieSubstitution(short teamAdvantage, string jerseyNumber, short periodNumber, short minutes,
                short seconds)
            {
                TeamAdvantage = teamAdvantage;
                JerseyNumber = jerseyNumber;
                PeriodNumber = periodNumber;
                Minutes = minutes;
                Seconds = seconds;
            }

            /// <summary>
            /// The empty record keeps team, period and clock at 0. Its jersey is the width-2 empty
            /// string, without the space filler that Create passes.
            /// </summary>
            private PakGoalieSubstitution()
            {
                JerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(2);
            }
        }
    }
}
