/*
 * Copies a game ruleset's settings into game-setup view models, picking the men's, women's or
 * general value of each rule by gender. SetRules fills the whole rules block of a setup, using the
 * gender already chosen in its general info. SetGenderRules refreshes just four gender-dependent
 * values on a rules view model. Both rely on Get to resolve each rule, and durations stored in
 * seconds become int milliseconds on the view model.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Utils.Extensions;
using TimespanExtensions = QuadeTra.LiveStats.Utils.Extensions.TimespanExtensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class GameRulesetExtensions
    {
        /// <summary>
        /// Needs setup.Rules already created and setup.GeneralInfo set, since its Gender chooses
        /// every value. The Rules check runs before any assignment, so a missing Rules block leaves
        /// the setup untouched.
        /// </summary>
        public static void SetRules(this GameSetupViewModel setup, IGameRuleset gameRuleset)
        {
            if (setup.Rules == null)
            {
                throw new ArgumentException("Rules property cannot be null.", nameof(setup));
            }

            setup.Rules.NumberOfPeriods = gameRuleset.Game.NumberOfPeriods.Get(setup.GeneralInfo.Gender);
            // The seconds value becomes a TimeSpan and is narrowed to int milliseconds, so a
            // 600-second period is stored as 600000. The overtime, shot clock and break lengths
            // below use the same conversion.
            setup.Rules.PeriodLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.PeriodLengthInSeconds.Get(setup.GeneralInfo.Gender)).TotalMilliseconds;
            setup.Rules.OverTimePeriodLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.OverTimePeriodLengthInSeconds.Get(setup.GeneralInfo.Gender)).TotalMilliseconds;
            setup.Rules.ShotClockLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.ShotClockLengthInSeconds.Get(setup.GeneralInfo.Gender)).TotalMilliseconds;
            setup.Rules.BreakHalfLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.BreakHalfLengthInSeconds.Get(setup.GeneralInfo.Gender)).TotalMilliseconds;
            setup.Rules.BreakPeriodLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.BreakPeriodLengthInSeconds.Get(setup.GeneralInfo.Gender)).TotalMilliseconds;
            setup.Rules.FoulsPerPlayerPerGame = gameRuleset.Foul.FoulsPerPlayerPerGame.Get(setup.GeneralInfo.Gender);
            setup.Rules.FoulsPerTeamBeforeBonus = gameRuleset.Foul.FoulsPerTeamBeforeBonus.Get(setup.GeneralInfo.Gender);
            setup.Rules.FoulsTechnical = gameRuleset.Foul.FoulsTechnical.Get(setup.GeneralInfo.Gender);
            setup.Rules.NumberOfTeamFoulsBeforeOneAndOne = gameRuleset.Foul.NumberOfTeamFoulsBeforeOneAndOne.Get(setup.GeneralInfo.Gender);
            // The counting style is stored as the event DTO value, through the same mapping used
            // for events.
            setup.Rules.TimeoutCountingStyle = gameRuleset.Timeout.TimeoutCountingStyle.Get(setup.GeneralInfo.Gender).ToEventTimeoutCountingStyle();
            setup.Rules.MaxTimeoutsCountPeriod1 = gameRuleset.Timeout.MaxTimeoutsInPeriod1.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountPeriod2 = gameRuleset.Timeout.MaxTimeoutsInPeriod2.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountPeriod3 = gameRuleset.Timeout.MaxTimeoutsInPeriod3.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountPeriod4 = gameRuleset.Timeout.MaxTimeoutsInPeriod4.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountHalf1 = gameRuleset.Timeout.MaxTimeoutsInHalf1.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountHalf2 = gameRuleset.Timeout.MaxTimeoutsInHalf2.Get(setup.GeneralInfo.Gender);
            setup.Rules.MaxTimeoutsCountOvertime = gameRuleset.Timeout.MaxTimeoutsInOvertime.Get(setup.GeneralInfo.Gender);
            // Timeout types are turned into hub time-out subtypes and collected into a new list,
            // so the view model does not hold the ruleset's own collection.
            setup.Rules.AvailableTimeoutTypes = gameRuleset.Timeout.AvailableTimeoutTypes.Get(setup.GeneralInfo.Gender).Select(x => x.ToHubTimeOutSubtype()).ToList();
            // Official and team staff cardinalities come from the ruleset's setup section and,
            // unlike the values above, are not chosen by gender.
            setup.Rules.OfficialCardinalities = gameRuleset.Setup.ToHubOfficialCardinalities();
            setup.Rules.TeamStaffCardinalities = gameRuleset.Setup.ToHubTeamStaffCardinalities();
        }

        /// <summary>
        /// Updates only the period count, period length and the two team-foul thresholds for the
        /// given gender. Every other rule on the view model keeps its current value.
        /// </summary>
        public static void SetGenderRules(this GameRulesViewModel rules, Gender gender, IGameRuleset gameRuleset)
        {
            rules.NumberOfPeriods = gameRuleset.Game.NumberOfPeriods.Get(gender);
            rules.PeriodLengthInMilliseconds = (int) TimespanExtensions.Seconds(gameRuleset.Game.PeriodLengthInSeconds.Get(gender)).TotalMilliseconds;
            rules.NumberOfTeamFoulsBeforeOneAndOne = gameRuleset.Foul.NumberOfTeamFoulsBeforeOneAndOne.Get(gender);
            rules.FoulsPerTeamBeforeBonus = gameRuleset.Foul.FoulsPerTeamBeforeBonus.Get(gender);
        }

        /// <summary>
        /// Unknown gender falls back to the rule's general Value, Male reads Men and Female reads
        /// Women. Any other Gender value throws ArgumentOutOfRangeException, which also ends
        /// SetRules or SetGenderRules partway.
        /// </summary>
        public static T Get<T>(this Rule<T> rule, Gender gender)
        {
            switch (gender)
            {
                case Gender.Unknown:
                    return rule.Value;
                case Gender.Male:
                    return rule.Men;
                case Gender.Female:
                    return rule.Women;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gender), gender, null);
            }
        }
    }
}
