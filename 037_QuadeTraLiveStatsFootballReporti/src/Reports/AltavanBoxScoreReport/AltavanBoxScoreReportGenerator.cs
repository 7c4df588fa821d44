/*
 * Builds the data model for a box score report that is rendered through a RazorLight template.
 * CreateModel pulls box stats, bookings, scoring actions and per-period stats from the
 * aggregators, either for the whole fixture or scoped to ReportPhase, and translates them into an
 * AltavanBoxScoreModel. When the game has finished (or reached a penalty shootout) and was not
 * abandoned, it first updates the translated teams' win/loss/tie records and the goalkeepers'
 * competition statistics. Goalkeeper decisions and the result formatter come from one shared rule
 * set. After a shootout or a tied end, the keepers credited are those on the pitch before the last
 * tying goal. After a win, they are the keepers on the pitch before the winning goal.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using RazorLight;
using PlayerStats = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats.PlayerStats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanBoxScoreReport
{
    /// <summary>
    /// Supplies the template key and model to ReportGeneratorBase, which owns the shared
    /// aggregators, FixtureId and the RazorLight engine.
    /// </summary>
    public sealed class AltavanBoxScoreReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Embedded template resource key returned through TemplateKey, so the base class can find
        /// the Razor view that renders AltavanBoxScoreModel.
        /// </summary>
        private const string AltavanBoxScoreReportTemplateName = "Reports.AltavanBoxScoreReport.AltavanBoxScoreReportTemplate.cshtml";
        /// <summary>
        /// Resolves which players, and in particular which goalkeepers, were on the pitch at a
        /// given action. It is used to pick the keepers credited with a tie or a win/loss.
        /// </summary>
        private readonly Aggregators.PlayersOnPitchCalculator.PlayersOnPitchAggregator _playersOnPitchAggregator;
        /// <summary>
        /// Used only when no tying goal exists, to pick each team's most-played or starting
        /// goalkeeper up to CurrentGameTime.
        /// </summary>
        private readonly PlayerPlayTimeCalculator _playerPlayTimeCalculator;

        /// <summary>
        /// Passes the shared aggregators to the base class and keeps the two goalkeeper-related
        /// services that only this report needs.
        /// </summary>
        public AltavanBoxScoreReportGenerator(
            ReportDataAggregation.ReportDataAggregator reportDataAggregator,
            GameSetupAggregator gameSetupAggregator,
            BoxStatsCalculator boxStatsCalculator,
            PlayByPlayCalculator playByPlayCalculator,
            ScoreCalculator scoreCalculator,
            Aggregators.PlayersOnPitchCalculator.PlayersOnPitchAggregator playersOnPitchAggregator,
            PhaseAggregator phaseAggregator,
            PlayerPlayTimeCalculator playerPlayTimeCalculator,
            IRazorLightEngine engine)
        : base(
            reportDataAggregator,
            gameSetupAggregator,
            boxStatsCalculator,
            playByPlayCalculator,
            scoreCalculator,
            phaseAggregator,
            engine)
        {
            _playersOnPitchAggregator = playersOnPitchAggregator;
            _playerPlayTimeCalculator = playerPlayTimeCalculator;
        }

        /// <summary>
        /// Game clock used as the cutoff for box stats and for goalkeeper play time; left unset it
        /// is TimeSpan.Zero.
        /// </summary>
        public TimeSpan CurrentGameTime { get; init; }

        /// <summary>
        /// Null means a full-game report; any value scopes box stats, bookings, scoring actions and
        /// per-period stats to that phase.
        /// </summary>
        public Phase? ReportPhase { get; init; }

        protected override string TemplateKey => AltavanBoxScoreReportTemplateName;

        /// <summary>
        /// Collects every section of the report in one pass; the local functions at the end capture
        /// boxStats, teamPlayers and the other locals computed here.
        /// </summary>
        protected override ReportModelBase CreateModel()
        {
            var homeTeamId = GetHomeTeamId();
            var awayTeamId = GetAwayTeamId();
            Aggregators.BoxStats.BoxStats boxStats;
            BoxStatsByPeriod[] boxStatsByPeriod;
            Booking[] bookings;
            ScoringAction[] scoringActions;
            TeamsValue<StandardTeamStats> stats;

            // Both branches fill the same five variables, so the rest of the method does not care
            // whether the report is full-time or per-phase.
            if (ReportPhase == null)
            {
                boxStats = BoxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime);
                bookings = PlayByPlayCalculator.GetBookings(FixtureId);
                scoringActions = PlayByPlayCalculator.GetSuccessfulScoringActions(FixtureId);
                boxStatsByPeriod = BoxStatsCalculator.GetBoxStatsByPeriod(FixtureId);
                // Full-time stats take no phase; the phase branch passes ReportPhase so possession
                // and standard stats cover that phase only.
                stats = boxStats.ToFullTimeStandardStats(ReportData.PossessionCalculator, FixtureId);
            }
            else
            {
                boxStats = BoxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime, ReportPhase);
                bookings = PlayByPlayCalculator.GetBookings(FixtureId, ReportPhase);
                scoringActions = PlayByPlayCalculator.GetSuccessfulScoringActions(FixtureId, ReportPhase);
                boxStatsByPeriod = BoxStatsCalculator.GetBoxStatsByPeriod(FixtureId, ReportPhase);
                stats = boxStats.ToPhaseStandardStats(ReportData.PossessionCalculator, FixtureId, ReportPhase);
            }

            var teamPlayers = GameSetupAggregator.GetTeamsPlayers(FixtureId);
            var gameDetails = GameSetupAggregator.GetGameDetails(FixtureId);
            // Every goalkeeper who appeared for each team, not just the starter; it lets
            // GetPlayerStat include goalkeeper rows for keepers who came on later.
            var teamGoalKeepers = _playersOnPitchAggregator.GetAllPlayedGoalKeepers(FixtureId);

            // These two calls write SubInTime and PlayedInPenaltyShootout onto the player objects,
            // so they must run before the filters below read those fields.
            SetSubstitutionsForPlayers(teamPlayers, PlayByPlayCalculator.GetSubstitutions(FixtureId));
            SetPenaltyShootoutsForPlayers(teamPlayers, PlayByPlayCalculator.GetPenaltyShootoutKicks(FixtureId));

            // Substitutes are non-starters with a SubInTime. The Where is deferred, so it is
            // evaluated when GetTeamBoxStats runs and sees the data set just above.
            var teamsSubstitutions = TeamsValue.Of(teamPlayers.GetPersons)
                .Map(players => players.Where(p => p.SubInTime != null && !p.IsStarter));

            // Read only for IsPenaltyShootoutEnded: a shootout counts as over once the current
            // period is Ended or Confirmed.
            var currentPeriod = PhaseAggregator.GetCurrentPeriod(FixtureId);

            var isGameEnded =  PhaseAggregator.IsGameEnded(FixtureId);
            var isPenaltyShootResult =  PhaseAggregator.HasPenaltyShootout(FixtureId);
            var isGameAbandoned = PhaseAggregator.IsGameAbandoned(FixtureId);

            // Team models are translated here, before the record update, because UpdateTeamRecords
            // assigns the new records onto these translated objects.
            var gameSetup = TeamsValue.Of(GetTeamOne(), GetTeamTwo()).Map(ModelTranslator.Translate);
            // A shootout triggers the update even if IsGameEnded is still false; an abandoned game
            // never changes team or goalkeeper records.
            if ((isGameEnded || isPenaltyShootResult) && !isGameAbandoned)
            {
                UpdateTeamRecords(gameSetup, gameDetails.IsConferenceGame ?? false, isPenaltyShootResult);
                // Increments Wins, Losses or Draws on player objects from teamPlayers, which the
                // translators below read when building stats and results.
                UpdateGoalKeeperRecords(homeTeamId, awayTeamId, teamPlayers);
            }
            
            // Each array holds one team's player rows; the goalkeeper decision letter is then
            // written into these same objects.
            var homeTeamGkPlayerStats = GetPlayerStat(homeTeamId);
            var awayTeamGkPlayerStats = GetPlayerStat(awayTeamId);
            // Called once per team array. Each call resolves both teams' keepers, but only the
            // keeper whose row is in the given array gets a letter.
            FillMainGkDecisionData(homeTeamId, awayTeamId, teamPlayers, homeTeamGkPlayerStats);
            FillMainGkDecisionData(homeTeamId, awayTeamId, teamPlayers, awayTeamGkPlayerStats);
            
            // GameResultFormatter repeats the shootout/tie/win decision made by
            // FillMainGkDecisionData, so both parts of the report stay consistent.
            return new AltavanBoxScoreModel
            {
                HomeTeamId = homeTeamId,
                AwayTeamId = awayTeamId,
                HomeTeamStandardStats = stats.GetTeamValue(homeTeamId),
                AwayTeamStandardStats = stats.GetTeamValue(awayTeamId),
                GameDetails = ModelTranslator.Translate(GameSetupAggregator.GetGameDetails(FixtureId)),
                HomeTeam = gameSetup.GetTeamValue(homeTeamId),
                AwayTeam = gameSetup.GetTeamValue(awayTeamId),
                HomeTeamBoxStats = GetTeamBoxStats(homeTeamId),
                AwayTeamBoxStats = GetTeamBoxStats(awayTeamId),
                HomeTeamGoalkeepersStats = homeTeamGkPlayerStats,
                AwayTeamGoalkeepersStats = awayTeamGkPlayerStats,
                HomeTeamPlayersOnlyPlayedInPenaltyShootout = GetPlayersOnlyPlayedInPenaltyShootout(homeTeamId),
                AwayTeamPlayersOnlyPlayedInPenaltyShootout = GetPlayersOnlyPlayedInPenaltyShootout(awayTeamId),
                ScoringByHalves = StatsByAltavanHalvesPeriods(tb => tb.TotalGoals),
                ShotsByHalves = StatsByAltavanHalvesPeriods(tb => tb.TotalShots),
                CornersByHalves = StatsByAltavanHalvesPeriods(tb => tb.Corners),
                SavesByHalves = StatsByAltavanHalvesPeriods(tb => tb.TotalSavedShots),
                FoulsByHalves = StatsByAltavanHalvesPeriods(tb => tb.FoulsCommitted),
                ScoringEvents =
                    AltavanActionsTranslator.TranslateScoringEvents(
                        scoringActions,
                        gameSetup,
                        teamPlayers),
                Bookings = GameEventsTranslator.TranslateBookingsEvents(
                    bookings,
                    gameSetup.TeamOneValue,
                    gameSetup.TeamTwoValue,
                    teamPlayers),
                PenaltyShootoutScoring =
                    ModelTranslator.Translate(ScoreCalculator.GetPenaltyShootout(FixtureId), teamPlayers),
                PenaltyShootoutScore = ScoreCalculator.GetPenaltyShootoutScore(FixtureId),
                Venue = gameDetails?.Venue ?? string.Empty,
                GameEnded = isGameEnded,
                IsPenaltyShootoutEnded =
                    isPenaltyShootResult && currentPeriod.State is PeriodState.Ended or PeriodState.Confirmed,
                GameResultFormatter = GetGameResult(
                    homeTeamId,
                    awayTeamId,
                    teamPlayers,
                    gameSetup),
                ReportPhase = ReportPhase
            };

            // Uses starters and the deferred substitute list, so the team box stats show only
            // players who actually took part.
            Models.Stats.TeamBoxStats GetTeamBoxStats(TeamId teamId) =>
                ModelTranslator.Translate(
                    boxStats.GetTeamBoxStats(teamId),
                    teamPlayers.GetTeamStarters(teamId),
                    teamsSubstitutions.GetTeamValue(teamId));

            // Builds stat rows from the full roster plus the goalkeepers who played;
            // FillMainGkDecisionData later sets GoalkeeperDecision on these rows.
            PlayerStats[] GetPlayerStat(TeamId teamId) =>
                ModelTranslator.Translate(
                    boxStats.GetTeamBoxStats(teamId),
                    teamPlayers.GetPersons(teamId),
                    teamGoalKeepers.GetTeamValue(teamId));

            // Players marked as shootout takers who neither started nor were subbed in. Without
            // this list, such players would appear in no stats table.
            PlayerStats[] GetPlayersOnlyPlayedInPenaltyShootout(TeamId teamId) =>
                ModelTranslator.Translate(
                    teamPlayers.GetPersons(teamId)
                        .Where(p => p.PlayedInPenaltyShootout && p.SubInTime is null && !p.IsStarter));

            // Each per-half row uses one TeamBoxStats field, with periods labelled in the short
            // ALTAVAN format.
            StatsByHalves StatsByAltavanHalvesPeriods(Func<Aggregators.BoxStats.TeamBoxStats, int> getTeamStats) =>
                ModelTranslator.Translate(boxStats, boxStatsByPeriod, getTeamStats, p => p.ToAltavanShortFormat());
        }

        /// <summary>
        /// Sets the goalkeeper decision letter on matching rows. A shootout gives 'T', a finished
        /// tie 'T', a decided game 'W' or 'L', and an unfinished game a blank.
        /// </summary>
        private void FillMainGkDecisionData(
            TeamId homeTeamId,
            TeamId awayTeamId,
            TeamsPlayers teamsPlayers,
            PlayerStats[] playerStats)
        {
            // The same letter goes to both teams' keepers, because a tie or in-progress game has
            // no winner or loser side.
            void FillMainTeamGkDecision(char gkDecisionChar)
            {
                // Takes the latest tying goal. For goals making 1-0, 1-1, 2-1, 2-2, it is the one
                // making 2-2, and the keepers on the pitch just before it are credited.
                var tyingGoal = ScoreCalculator.GetTyingGoals(FixtureId).LastOrDefault();
                var goalKeepersTeamIds = tyingGoal == null
                    ? _playerPlayTimeCalculator.GetMostPlayedOrStartingGoalkeepers(FixtureId, CurrentGameTime)
                    : _playersOnPitchAggregator
                        .GetPlayersOnPitchIncludingEjectionsBeforeAction(FixtureId, tyingGoal.ScoringAction.Id)
                        .TeamsGoalkeepers;

                var homeGoalkeeper = teamsPlayers.GetPersonOrDefault(
                    homeTeamId,
                    goalKeepersTeamIds.GetTeamValue(homeTeamId));
                var awayGoalkeeper = teamsPlayers.GetPersonOrDefault(
                    awayTeamId,
                    goalKeepersTeamIds.GetTeamValue(awayTeamId));

                // GetPersonOrDefault gives null for an unknown goalkeeper, who then matches no entry.
                var playerStat = playerStats.FirstOrDefault(p => p.Player.Id == homeGoalkeeper?.Id);
                if (playerStat != null) playerStat.GoalkeeperDecision = gkDecisionChar;
            
                playerStat = playerStats.FirstOrDefault(p => p.Player.Id == awayGoalkeeper?.Id);
                if (playerStat != null) playerStat.GoalkeeperDecision = gkDecisionChar;
            }

            // The winner is the side with the higher in-game score; its opponent takes the 'L'.
            void FillWinLoss()
            {
                var winnerTeamId = ScoreCalculator.GetInGameScore(FixtureId).GetTeamWithHigherStats();
                var loserTeamId = winnerTeamId.Opponent();

                // Without a winning goal, playersOnPitch stays null and null goalkeeper ids are
                // passed to GetPersonOrDefault.
                var winningGoal = PlayByPlayCalculator.GetWinningGoalOrDefault(FixtureId);
                var playersOnPitch = winningGoal != null
                    ? _playersOnPitchAggregator
                        .GetPlayersOnPitchBeforeAction(FixtureId, winningGoal.Id)
                    : null;

                var winnerGoalkeeper = teamsPlayers.GetPersonOrDefault(winnerTeamId, playersOnPitch?.GetTeamGoalkeeper(winnerTeamId));
                var loserGoalkeeper = teamsPlayers.GetPersonOrDefault(loserTeamId, playersOnPitch?.GetTeamGoalkeeper(loserTeamId));

                var playerStat = playerStats.FirstOrDefault(p => p.Player.Id == winnerGoalkeeper?.Id);
                if (playerStat != null) playerStat.GoalkeeperDecision = 'W';
            
                playerStat = playerStats.FirstOrDefault(p => p.Player.Id == loserGoalkeeper?.Id);
                if (playerStat != null) playerStat.GoalkeeperDecision = 'L';
            }

            // A shootout is checked first, so its keepers get 'T' whatever the shootout outcome
            // and even before the game is flagged as ended.
            if (PhaseAggregator.HasPenaltyShootout(FixtureId))
            {
                FillMainTeamGkDecision('T');
                return;
            }

            // MatchResult has no default arm here; any value besides these three sets no letter.
            switch (GetMatchResult())
            {
                case MatchResult.WinLoss:
                    FillWinLoss();
                    break;
      
                case MatchResult.Tie:
                    FillMainTeamGkDecision('T');
                    break;
                case MatchResult.InProgress:
                    // A blank char marks keepers of an unfinished game, with no 'W', 'L' or 'T'.
                    FillMainTeamGkDecision(' ');
                    break;
            }
        }

        /// <summary>
        /// Picks the result formatter with the same precedence as FillMainGkDecisionData: a
        /// shootout is shown as a tie, then the match result decides.
        /// </summary>
        private IGameResultFormatter GetGameResult(
            TeamId homeTeamId,
            TeamId awayTeamId,
            TeamsPlayers teamsPlayers,
            TeamsValue<Team> teamsDetails)
        {
            // Shootout games use the tie formatter, since the in-game score was level when the
            // shootout began.
            if (PhaseAggregator.HasPenaltyShootout(FixtureId))
            {
                return GetTieGameResult(homeTeamId, awayTeamId, teamsPlayers, teamsDetails);
            }
            
            var matchResult = GetMatchResult();
            return matchResult switch
            {
                MatchResult.Tie => GetTieGameResult(homeTeamId, awayTeamId, teamsPlayers, teamsDetails),
                MatchResult.WinLoss => GetWinLossGameResult(ScoreCalculator.GetInGameScore(FixtureId), teamsPlayers),
                _ => new InProgressGameResultFormatter()
            };
        }

        /// <summary>
        /// Classifies only from the game-ended flag and the in-game score. Unequal goals before the
        /// end still give InProgress, such as 2-1 at half time.
        /// </summary>
        private MatchResult GetMatchResult()
        {
            var gameEnded = PhaseAggregator.IsGameEnded(FixtureId);
            if (!gameEnded) return MatchResult.InProgress;

            var score = ScoreCalculator.GetInGameScore(FixtureId);
            if (!score.AreStatsEqual()) return MatchResult.WinLoss;

            return MatchResult.Tie;
        }

        /// <summary>
        /// Uses the in-game score only, so a shootout game that was level in regulation time
        /// credits both keepers with a draw.
        /// </summary>
        private void UpdateGoalKeeperRecords(TeamId homeTeamId, TeamId awayTeamId, TeamsPlayers teamsPlayers)
        {
            var score = ScoreCalculator.GetInGameScore(FixtureId);
            if (score.AreStatsEqual())
            {
                UpdateGoalKeeperTieStatistic(homeTeamId, awayTeamId, teamsPlayers);
                return;
            }

            UpdateGoalKeeperWinLossStatistic(score, teamsPlayers);
        }

        /// <summary>
        /// Selects keepers the same way as FillMainTeamGkDecision and UpdateGoalKeeperTieStatistic;
        /// changing the rule in one place leaves the others different.
        /// </summary>
        private TieGameResultFormatter GetTieGameResult(
            TeamId homeTeamId,
            TeamId awayTeamId,
            TeamsPlayers teamsPlayers,
            TeamsValue<Team> teamsDetails)
        {
            // With no tying goal (for example a 0-0 game), the most-played or starting keepers are
            // used instead of the players on the pitch at an action.
            var tyingGoal = ScoreCalculator.GetTyingGoals(FixtureId).LastOrDefault();
            var goalKeepersTeamIds = tyingGoal == null
                ? _playerPlayTimeCalculator.GetMostPlayedOrStartingGoalkeepers(FixtureId, CurrentGameTime)
                : _playersOnPitchAggregator
                    .GetPlayersOnPitchIncludingEjectionsBeforeAction(FixtureId, tyingGoal.ScoringAction.Id)
                    .TeamsGoalkeepers;

            var homeGoalKeeper = teamsPlayers.GetPersonOrDefault(
                homeTeamId,
                goalKeepersTeamIds.GetTeamValue(homeTeamId));
            var awayGoalKeeper = teamsPlayers.GetPersonOrDefault(
                awayTeamId,
                goalKeepersTeamIds.GetTeamValue(awayTeamId));

            // Either goalkeeper may be null if its id does not match a known person; the formatter
            // receives that null as is.
            return new TieGameResultFormatter(teamsDetails.GetTeamValue(homeTeamId), homeGoalKeeper,
                teamsDetails.GetTeamValue(awayTeamId), awayGoalKeeper);
        }

        /// <summary>
        /// Adds one draw to each resolved keeper; a keeper who cannot be matched to a person is
        /// skipped, not counted.
        /// </summary>
        private void UpdateGoalKeeperTieStatistic(TeamId homeTeamId, TeamId awayTeamId, TeamsPlayers teamsPlayers)
        {
            var tyingGoal = ScoreCalculator.GetTyingGoals(FixtureId).LastOrDefault();
            var goalKeepersTeamIds = tyingGoal == null
                ? _playerPlayTimeCalculator.GetMostPlayedOrStartingGoalkeepers(FixtureId, CurrentGameTime)
                : _playersOnPitchAggregator
                    .GetPlayersOnPitchIncludingEjectionsBeforeAction(FixtureId, tyingGoal.ScoringAction.Id)
                    .TeamsGoalkeepers;

            var homeGoalKeeper = teamsPlayers.GetPersonOrDefault(
                homeTeamId,
                goalKeepersTeamIds.GetTeamValue(homeTeamId));
            var awayGoalKeeper = teamsPlayers.GetPersonOrDefault(
                awayTeamId,
                goalKeepersTeamIds.GetTeamValue(awayTeamId));

            if (homeGoalKeeper != null) homeGoalKeeper.CompetitionStatistics.Draws++;
            if (awayGoalKeeper != null) awayGoalKeeper.CompetitionStatistics.Draws++;
        }

        /// <summary>
        /// Credits the keepers on the pitch just before the winning goal, not those at full time,
        /// so a keeper substituted afterwards still gets the result.
        /// </summary>
        private WinLossGameResultFormatter GetWinLossGameResult(Stats score, TeamsPlayers teamsPlayers)
        {
            var winnerTeamId = score.GetTeamWithHigherStats();
            var loserTeamId = winnerTeamId.Opponent();

            var winningGoal = PlayByPlayCalculator.GetWinningGoalOrDefault(FixtureId);
            var playersOnPitch = winningGoal != null
                ? _playersOnPitchAggregator
                    .GetPlayersOnPitchBeforeAction(FixtureId, winningGoal.Id)
                : null;

            var winnerGoalKeeper = teamsPlayers.GetPersonOrDefault(winnerTeamId, playersOnPitch?.GetTeamGoalkeeper(winnerTeamId));
            var loserGoalKeeper = teamsPlayers.GetPersonOrDefault(loserTeamId, playersOnPitch?.GetTeamGoalkeeper(loserTeamId));

            return new WinLossGameResultFormatter(winnerGoalKeeper, loserGoalKeeper);
        }

        /// <summary>
        /// Same keeper choice as GetWinLossGameResult, but increments Wins and Losses instead of
        /// building a formatter; it runs only from UpdateGoalKeeperRecords.
        /// </summary>
        private void UpdateGoalKeeperWinLossStatistic(Stats score, TeamsPlayers teamsPlayers)
        {
            var winnerTeamId = score.GetTeamWithHigherStats();
            var loserTeamId = winnerTeamId.Opponent();

            var winningGoal = PlayByPlayCalculator.GetWinningGoalOrDefault(FixtureId);
            var playersOnPitch = winningGoal != null
                ? _playersOnPitchAggregator
                    .GetPlayersOnPitchBeforeAction(FixtureId, winningGoal.Id)
                : null;

            var winnerGoalKeeper = teamsPlayers.GetPersonOrDefault(winnerTeamId, playersOnPitch?.GetTeamGoalkeeper(winnerTeamId));
            var loserGoalKeeper = teamsPlayers.GetPersonOrDefault(loserTeamId, playersOnPitch?.GetTeamGoalkeeper(loserTeamId));

            if (winnerGoalKeeper != null) winnerGoalKeeper.CompetitionStatistics.Wins++;
            if (loserGoalKeeper != null) loserGoalKeeper.CompetitionStatistics.Losses++;
        }


        /// <summary>
        /// Changes the competition record, and the conference record only for conference games, on
        /// the translated team models that go into the report.
        /// </summary>
        private void UpdateTeamRecords(
            TeamsValue<Team> teamsDetails,
            bool isConferenceGame,
            bool isPenaltyShootout)
        {
            // A shootout passes default(TeamId) instead of a winner; otherwise the winner is the
            // side with the higher in-game score.
            var score = isPenaltyShootout
                ? default(TeamId)
                : ScoreCalculator.GetInGameScore(FixtureId).GetTeamWithHigherStats();

            var competitionRecords = teamsDetails.Map(t => t.CompetitionRecord);

            var updatedCompetitionRecord = UpdateRecordsByGameResult(score, competitionRecords);
            // The updated records are written back onto the team objects, because
            // UpdateRecordsByGameResult returns them and does not change them in place.
            teamsDetails.ForEachTeam(updatedCompetitionRecord, (teams, record) => teams.CompetitionRecord = record);

            if (isConferenceGame)
            {
                var conferenceRecords = teamsDetails.Map(t => t.ConferenceRecord);
                var updatedConferenceRecord = UpdateRecordsByGameResult(score, conferenceRecords);
                teamsDetails.ForEachTeam(updatedConferenceRecord, (teams, record) => teams.ConferenceRecord = record);
            }
        }

        /// <summary>
        /// The first Map function applies to team one and the second to team two, so a TeamOne
        /// winner gets a win and the other side a loss. Any value other than TeamOne or TeamTwo
        /// gives both teams a tie.
        /// </summary>
        public static TeamsValue<Aggregators.GameSetup.Models.TeamRecord> UpdateRecordsByGameResult(TeamId winner, TeamsValue<Aggregators.GameSetup.Models.TeamRecord> teamsRecords)
        {
            return winner switch
            {
                TeamId.TeamOne => teamsRecords.Map(t => t.IncreaseWins(), t => t.IncreaseLosses()),
                TeamId.TeamTwo => teamsRecords.Map(t => t.IncreaseLosses(), t => t.IncreaseWins()),
                _ => teamsRecords.Map(t => t.IncreaseTies())
            };
        }
    }
}
