/*
 * Builds the data model for a shot chart report from one fixture's shots. CreateModel reads the
 * shot actions, the attack directions for each phase and the team rosters through the aggregators
 * passed to the base class. It then turns each team's shots that have an outcome into
 * ShotReportModel entries. Each entry is numbered by GetShotsWithNumbers, and the shot totals for
 * each phase come from GetShotsByHalves. TemplateKey returns the Razor template path for this
 * report.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using QuadeTra.LiveStats.Utils.Extensions;
using RazorLight;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport
{
    public sealed class ShotChartReportGenerator : ReportGeneratorBase
    {
        private const string ShotChartReportTemplate = "Reports.ShotChartReport.ShotChartReportTemplate.cshtml";

        public ShotChartReportGenerator(
            ReportDataAggregator reportDataAggregator,
            GameSetupAggregator gameSetupAggregator,
            BoxStatsCalculator boxStatsCalculator,
            PlayByPlayCalculator playByPlayCalculator,
            ScoreCalculator scoreCalculator,
            PhaseAggregator phaseAggregator,
            IRazorLightEngine engine)
            : base(
                reportDataAggregator,
                gameSetupAggregator,
                boxStatsCalculator,
                playByPlayCalculator,
                scoreCalculator,
                phaseAggregator,
                engine
            )
        {
        }

        protected override string TemplateKey => ShotChartReportTemplate;

        protected override ReportModelBase CreateModel()
        {
            // Every shot is read here, including those without an outcome; the numbering below is
            // built from this full list.
            var allShots = PlayByPlayCalculator.GetShotActions(FixtureId);
            var attackDirectionsInPhase = PhaseAggregator.GetAttackDirections(FixtureId);
            var teamPlayers = GameSetupAggregator.GetTeamsPlayers(FixtureId);
            // Numbers are assigned before shots without an outcome are dropped, so those shots
            // still use up a number in their team's sequence.
            var shotsNumbers = GetShotsWithNumbers(allShots);
            // Per team, keeps only shots with an outcome and attaches the attack direction that
            // team had in the shot's phase. The shooter lookup uses null-conditional ids, so a
            // shot with no Shooter still gets a model.
            var teamsShots = TeamsValue
                .Of(tId => allShots.Where(s => s.TeamId == tId))
                .Map(shots => shots.Where(s => s.Outcome.HasValue))
                .Map(shots => shots.Select((IInGameShot shot, int i) => new ShotReportModel(
                    number: shotsNumbers[shot.Id],
                    attackDirection: attackDirectionsInPhase[shot.Phase].GetTeamValue(shot.TeamId),
                    player: teamPlayers.GetPersonOrDefault(shot.Shooter?.TeamId, shot.Shooter?.PlayerId),
                    shot: shot
                )))
                .Map(shots => shots.ToArray());

            // The half totals use allShots, so shots without an outcome are still counted there
            // even though they are not plotted.
            return new ShotChartModel
            {
                PhaseEndTimesProvider = GameSetupAggregator.GetPhaseEndTimesProvider(FixtureId),
                TeamOne = GetTeamOne().Translate(),
                TeamTwo = GetTeamTwo().Translate(),
                ShotsByHalves = new StatsByHalves(GetShotsByHalves(allShots)),
                TeamsShots = teamsShots
            };
        }

        private HalfStats[] GetShotsByHalves(IEnumerable<IInGameShot> shots)
        {
            // Every regular and extra-time phase starts at zero for both teams, so a phase with no
            // shots still appears in the result.
            var shotsByPeriod = PhaseAggregator
                .GetRegularAndExtraTimePhases(FixtureId)
                .ToDictionary(p => p, p => TeamsValue.Of(0));

            shots
                .ForEach(shot =>
                {
                    // A shot whose phase was not seeded adds a new entry with 1 for the shooting
                    // team; otherwise only that team's count goes up by one.
                    shotsByPeriod
                        .AddOrUpdate(
                            shot.Phase,
                            key => TeamsValue.Of(tId => shot.TeamId == tId ? 1 : 0),
                            (key, value) => value.MapTeamValue(shot.TeamId, v => v + 1)
                        );
                });

            // Sorting by phase key puts the rows in phase order whatever order the dictionary
            // holds them in.
            return shotsByPeriod
                .OrderBy(kvp => kvp.Key)
                .Select(kvp => new HalfStats(kvp.Key.ToNumberedFormat(), kvp.Value.ToStats()))
                .ToArray();
        }

        private static Dictionary<int, int> GetShotsWithNumbers(IEnumerable<IInGameShot> bothTeamsShots)
        {
            // Numbering restarts for each team, and within a team for goals and for non-goals. For
            // example, team shots A (miss), B (goal), C (miss) give A=1, C=2, B=1.
            var teamValue = TeamsValue.Of(tId => bothTeamsShots.Where(s => s.TeamId == tId));
            // Both teams' pairs go into one dictionary keyed by shot Id; ToDictionary throws if
            // two shots share an Id.
            return teamValue
                .Map(shots => shots.GroupBy(s => s.ResultsInGoal))
                .Map(groupedShots => groupedShots.SelectMany(shots => shots.Select((s, i) => (s, i + 1))))
                .Merge((t1, t2) => t1.Concat(t2).ToDictionary(s => s.s.Id, s => s.Item2));
        }
    }
}
