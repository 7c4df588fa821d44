/*
 * Builds and fills the per-period team foul boxes of a scoresheet. InitializeTeamFoulsInfo creates
 * four equally sized box arrays, UpdateScoresheetModel commits one box for each recorded foul in
 * the array of that foul's period, and RuleOutFoulsInCompletedPeriods completes the arrays of
 * periods that have ended. Overtime fouls share the fourth-period array, so that array is
 * completed only when the match is finished.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.TeamFouls;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators;

public static class TeamFoulCalculator
{
    public static TeamFoulsInfo InitializeTeamFoulsInfo(IGameRuleset ruleset, ScoresheetConfiguration configuration)
    {
        // Intentionally initializing the scoresheet either for 3x3 or 5x5 games as a datacontract requirement
        var foulsPerTeamPerPeriod = ruleset.Foul.FoulsPerTeamBeforeBonus.Value;
        var firstPeriodFouls = new TeamFoulBox[foulsPerTeamPerPeriod];
        var secondPeriodFouls = new TeamFoulBox[foulsPerTeamPerPeriod];
        var thirdPeriodFouls = new TeamFoulBox[foulsPerTeamPerPeriod];
        var fourthPeriodFouls = new TeamFoulBox[foulsPerTeamPerPeriod];
        // Ink alternates by period: red cross strokes for periods one and three, blue for two and
        // four, all on a black foreground.
        for (int i = 0; i < foulsPerTeamPerPeriod; i++)
        {
            firstPeriodFouls[i] = new TeamFoulBox { CrossStrokeColor = configuration.ReportInk.RedInk, ForegroundColor = Color.Black };
            secondPeriodFouls[i] = new TeamFoulBox { CrossStrokeColor = configuration.ReportInk.BlueInk, ForegroundColor = Color.Black };
            thirdPeriodFouls[i] = new TeamFoulBox { CrossStrokeColor = configuration.ReportInk.RedInk, ForegroundColor = Color.Black };
            fourthPeriodFouls[i] = new TeamFoulBox { CrossStrokeColor = configuration.ReportInk.BlueInk, ForegroundColor = Color.Black };
        }

        return new TeamFoulsInfo(firstPeriodFouls, secondPeriodFouls, thirdPeriodFouls, fourthPeriodFouls);
    }

    public static void UpdateScoresheetModel(FoulModel foul, ScoresheetModel model)
    {
        // The checks are independent; a foul in none of periods one to four and not in overtime
        // changes nothing.
        if (foul.InGameTime.IsPeriodNumber(1))
        {
            AssignFoul(foul, model, model.HomeTeam.TeamFoulsInfo.FirstPeriod, model.AwayTeam.TeamFoulsInfo.FirstPeriod);
        }

        if (foul.InGameTime.IsPeriodNumber(2))
        {
            AssignFoul(foul, model, model.HomeTeam.TeamFoulsInfo.SecondPeriod, model.AwayTeam.TeamFoulsInfo.SecondPeriod);
        }

        if (foul.InGameTime.IsPeriodNumber(3))
        {
            AssignFoul(foul, model, model.HomeTeam.TeamFoulsInfo.ThirdPeriod, model.AwayTeam.TeamFoulsInfo.ThirdPeriod);
        }

        // Overtime fouls are added to the fourth-period boxes, continuing the count from period
        // four.
        if (foul.InGameTime.IsPeriodNumber(4) || foul.InGameTime.Period.IsOvertime)
        {
            AssignFoul(foul, model, model.HomeTeam.TeamFoulsInfo.FourthPeriod, model.AwayTeam.TeamFoulsInfo.FourthPeriod);
        }
    }

    /// <summary>
    /// Any team id that is not home is treated as away. The first uncommitted box is committed;
    /// when all are committed, FirstOrDefault yields null and the null-conditional call is skipped,
    /// so surplus fouls leave the model unchanged.
    /// </summary>
    private static void AssignFoul(FoulModel foul, ScoresheetModel model, TeamFoulBox[] homeTeamFouls, TeamFoulBox[] awayTeamFouls)
    {
        (foul.TeamId.IsHome(model) ? homeTeamFouls : awayTeamFouls).FirstOrDefault(x => !x.IsCommitted)?.Commit();
    }

    public static void RuleOutFoulsInCompletedPeriods(ScoresheetModel model, GameValue gameValue)
    {
        // A null LastEndedPeriod gives a null comparison, which == true turns into false, so then
        // only a finished match completes the period.
        if (gameValue.GameState.MatchInfo.IsFinished || gameValue.GameState.LastEndedPeriod?.IsExactOrAfter(Period.Regular(1)) == true)
        {
            model.HomeTeam.TeamFoulsInfo.FirstPeriod.Complete();
            model.AwayTeam.TeamFoulsInfo.FirstPeriod.Complete();
        }

        if (gameValue.GameState.MatchInfo.IsFinished || gameValue.GameState.LastEndedPeriod?.IsExactOrAfter(Period.Regular(2)) == true)
        {
            model.HomeTeam.TeamFoulsInfo.SecondPeriod.Complete();
            model.AwayTeam.TeamFoulsInfo.SecondPeriod.Complete();
        }

        if (gameValue.GameState.MatchInfo.IsFinished || gameValue.GameState.LastEndedPeriod?.IsExactOrAfter(Period.Regular(3)) == true)
        {
            model.HomeTeam.TeamFoulsInfo.ThirdPeriod.Complete();
            model.AwayTeam.TeamFoulsInfo.ThirdPeriod.Complete();
        }

        // There is no period check here because the fourth-period array also holds overtime fouls
        // and stays open until the match is finished.
        if (gameValue.GameState.MatchInfo.IsFinished)
        {
            model.HomeTeam.TeamFoulsInfo.FourthPeriod.Complete();
            model.AwayTeam.TeamFoulsInfo.FourthPeriod.Complete();
        }
    }
}
