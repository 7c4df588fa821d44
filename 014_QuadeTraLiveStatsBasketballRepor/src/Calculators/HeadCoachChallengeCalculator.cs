/*
 * Keeps each team's fixed row of head coach challenge boxes. InitializeHeadCoachChallengesInfo
 * creates empty boxes from the ruleset's per-team maximum for this game. UpdateScoresheetModel
 * records one challenge by handing its team a box with period label, minute and period ink.
 * HandleGameEnd completes every box of both teams once the scoresheet reports the game as ended.
 */
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.HeadCoachChallenges;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using HeadCoachChallengeBox = QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.HeadCoachChallenges.HeadCoachChallengeBox;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators
{
    using DataContracts.Events.GameSetup;
    using SharedAggregators.Rulesets.Extensions;

    public static class HeadCoachChallengeCalculator
    {
        public static void UpdateScoresheetModel(HeadCoachChallengeModel challengeModel, ScoresheetModel model, IGameRuleset gameRuleset)
        {
            var coachChallengeBox = CreateBox(challengeModel, gameRuleset);

            // Any challenge whose team id does not match the home team goes to the away team.
            if (challengeModel.TeamId == model.HomeTeam.TeamId)
            {
                model.HomeTeam.HeadCoachChallengesInfo.AddChallenge(coachChallengeBox);
            }
            else
            {
                model.AwayTeam.HeadCoachChallengesInfo.AddChallenge(coachChallengeBox);
            }
        }

        private static HeadCoachChallengeBox CreateBox(HeadCoachChallengeModel challenge, IGameRuleset rules)
        {
            var takenAtMinute = challenge.InGameTime.PeriodTime.TakenAtTime(rules);
            // Every overtime shares the label "OT" with no number, while regulation periods read
            // "Q" plus the number, so period 3 gives "Q3".
            var periodLabel = challenge.InGameTime.Period.IsOvertime
                ? "OT"
                : $"Q{challenge.InGameTime.Period.Number}"; // formatting to label definition
            var ink = challenge.InGameTime.Period.GetForegroundColor(rules.Report.Configuration.Scoresheet);
            var coachChallengeBox = new HeadCoachChallengeBox { ForegroundColor = ink, PeriodLabel = periodLabel, TakenAtMinute = takenAtMinute };
            return coachChallengeBox;
        }

        internal static HeadCoachChallengesInfo InitializeHeadCoachChallengesInfo(IGameRuleset ruleset, GeneralGameInfoDtoV2 generalGameInfo)
        {
            // The array length is the per-team maximum: a maximum of 2 gives two empty boxes ready
            // for AddChallenge, and 0 gives an empty array.
            var maxChallengesPerTeam = ruleset.HeadCoachChallenge.MaxHeadCoachChallengesPerTeam.Get<int>(generalGameInfo);
            var challenges = new HeadCoachChallengeBox[maxChallengesPerTeam];
            for (var i = 0; i < maxChallengesPerTeam; i++)
            {
                challenges[i] = new HeadCoachChallengeBox();
            }

            return new HeadCoachChallengesInfo { Challenges = challenges };
        }

        internal static void HandleGameEnd(ScoresheetModel scoresheetModel)
        {
            // Before the game has ended, the boxes are left untouched.
            if (!scoresheetModel.IsGameEnded)
            {
                return;
            }

            var allChallenges = new[]
            {
                scoresheetModel.HomeTeam.HeadCoachChallengesInfo.Challenges, scoresheetModel.AwayTeam.HeadCoachChallengesInfo.Challenges
            };

            foreach (var teamChallenges in allChallenges)
            {
                foreach (var challenge in teamChallenges)
                {
                    challenge.Complete();
                }
            }
        }
    }
}
