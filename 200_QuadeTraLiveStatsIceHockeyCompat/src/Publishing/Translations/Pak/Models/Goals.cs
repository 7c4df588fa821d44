/*
 * Builds the scoring block from aggregated goals. Each AggregatedGoal becomes a Goal record of
 * shorts, a byte and jersey-number strings. A record from Goal.GetEmpty is placed ahead of them,
 * so ConfirmedGoals holds one more entry than the input and is never empty. The jersey numbers for
 * scorer, assisters, opposing goalie and on-ice skaters all go through the one private
 * GetPlayerJerseyNumber helper. The on-ice lists are then shaped by GetSubListFilledIfShorter to a
 * count of 6. All values are read once in the constructor and cannot change afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using TeamAdvantageType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.TeamAdvantage;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class Goals
    {
        public Goals(IEnumerable<AggregatedGoal> aggregatedGoals)
        {
            ConfirmedGoals = aggregatedGoals
                .Select(x => new Goal(x))
                .Prepend(Goal.GetEmpty())
                .ToArray();
        }

        /// <summary>
        /// Eight characters long, as are the headers of the other blocks in this folder.
        /// </summary>
        public string Header => "SCORING ";

        /// <summary>
        /// Counts the leading empty record too, so it equals the input count plus one.
        /// </summary>
        public short NumberOfRecords => (short)ConfirmedGoals.Length;

        public Goal[] ConfirmedGoals { get; }

        public class Goal
        {
            public Goal(AggregatedGoal goal)
            {
                // Home is written as Home, and every other value of the enum is written as Away.
                TeamAdvantage =
                    goal.TeamAdvantage == TeamAdvantageType.Home
                        ? (short)TeamAdvantageType.Home
                        : (short)TeamAdvantageType.Away;

                ScoringPlayerJerseyNumber = GetPlayerJerseyNumber(goal.ScoringPlayer);
                FirstAssistPlayerJerseyNumber = GetPlayerJerseyNumber(goal.FirstAssistPlayer);
                SecondAssistPlayerJerseyNumber = GetPlayerJerseyNumber(goal.SecondAssistPlayer);
                // The opposing goalie is the one on the side that did not score: a Home goal reads
                // AwayGoalie, and anything else reads HomeGoalie.
                OppositionGoalieJerseyNumber =
                    GetPlayerJerseyNumber(
                        goal.TeamAdvantage == TeamAdvantageType.Home
                            ? goal.AwayGoalie
                            : goal.HomeGoalie
                    );
                // Goalies are dropped before the jersey list is built. The list is then passed to
                // GetSubListFilledIfShorter with 6 and a factory that yields the same value as a
                // missing player's jersey.
                AwayPlayersOnIceJerseyNumbers = goal.AwayPlayersOnIce
                    .Where(x => x.Position != PlayerPosition.Goalie)
                    .Select(GetPlayerJerseyNumber)
                    .GetSubListFilledIfShorter(6,
                        () => string.Empty.GetSubstringFilledIfShorterOrNull(3))
                    .ToArray();

                HomePlayersOnIceJerseyNumbers = goal.HomePlayersOnIce
                    .Where(x => x.Position != PlayerPosition.Goalie)
                    .Select(GetPlayerJerseyNumber)
                    .GetSubListFilledIfShorter(6,
                        () => string.Empty.GetSubstringFilledIfShorterOrNull(3))
                    .ToArray();

                // Unlike the jersey lists, these counts use the full on-ice arrays, so a goalie on
                // the ice is counted. Five skaters plus a goalie give 6 here but only five jersey
                // entries before filling.
                AwayPlayersOnIce = (short)goal.AwayPlayersOnIce.Length;
                HomePlayersOnIce = (short)goal.HomePlayersOnIce.Length;

                PeriodNumber = (short)goal.PeriodSequenceNumber;
                Minutes = (short)goal.GameClock.Minutes;
                Seconds = (short)goal.GameClock.Seconds;

                AwayScore = (short)goal.AwayScore;
                HomeScore = (short)goal.HomeScore;
                // A missing scorer or assister yields 0 for the season total instead of a null
                // dereference.
                ScoringPlayerSeasonGoals = (short)(goal.ScoringPlayer?.TotalGoals ?? 0);
                FirstAssistSeasonAssists = (short)(goal.FirstAssistPlayer?.TotalAssists ?? 0);
                SecondAssistSeasonAssists = (short)(goal.SecondAssistPlayer?.TotalAssists ?? 0);
                // Stores the numeric value of goal.Type as a single byte.
                GoalTypes = (byte)goal.Type;
                // A null play-by-play id is written as 0.
                PlayByPlayId = (short)goal.PlayByPlayId.GetValueOrDefault();
            }

            /// <summary>
            /// Backs GetEmpty. Its string fields get the same values a null player would, so the
            /// empty record has the same shape as a real one, while every numeric field stays 0.
            /// </summary>
            private Goal()
            {
                ScoringPlayerJerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(3);
                FirstAssistPlayerJerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(3);
                SecondAssistPlayerJerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(3);
                OppositionGoalieJerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(3);
                AwayPlayersOnIceJerseyNumbers = new string[0].GetSubListFilledIfShorter(6,
                    () => string.Empty.GetSubstringFilledIfShorterOrNull(3)).ToArray();
                HomePlayersOnIceJerseyNumbers = new string[0].GetSubListFilledIfShorter(6,
                    () => string.Empty.GetSubstringFilledIfShorterOrNull(3)).ToArray();
            }

            public short TeamAdvantage { get; }

            public string ScoringPlayerJerseyNumber { get; }

            public string FirstAssistPlayerJerseyNumber { get; }

            public string SecondAssistPlayerJerseyNumber { get; }

            public string OppositionGoalieJerseyNumber { get; }

            public string[] AwayPlayersOnIceJerseyNumbers { get; }

            public string[] HomePlayersOnIceJerseyNumbers { get; }

            public short PeriodNumber { get; }

            public short Minutes { get; }

            public short Seconds { get; }

            public short AwayPlayersOnIce { get; }

            public short HomePlayersOnIce { get; }

            public short AwayScore { get; }

            public short HomeScore { get; }

            public short PlayByPlayId { get; }

            public short ScoringPlayerSeasonGoals { get; }

            public short FirstAssistSeasonAssists { get; }

            public short SecondAssistSeasonAssists { get; }

            public byte GoalTypes { get; }

            public static Goal GetEmpty() =>
                new Goal();

            /// <summary>
            /// A null player yields the empty string at width 3. A present player's number goes
            /// through width 2 and then gets the zero-byte character appended.
            /// </summary>
            private string GetPlayerJerseyNumber(Player? player) =>
                player is null
                    ? string.Empty.GetSubstringFilledIfShorterOrNull(3)
                    : player.JerseyNumber
                        .GetSubstringFilledIfShorterOrNull(2)
                        .AppendZeroByteCharacter();
        }
    }
}
