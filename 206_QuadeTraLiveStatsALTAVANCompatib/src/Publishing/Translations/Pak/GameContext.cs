/*
 * Collects one fixture's data from the setup, action-log, players-on-pitch, phase and score
 * sources and from the box-stats, play-by-play and play-time calculators, and answers team,
 * player, goal and record queries about it. The constructor works out the time of the latest
 * logged action first, because the full box stats and the players' play times are computed for
 * that moment. Most results (box stats, scoring actions, bookings, kicks, active players, play
 * times) are captured once at construction and then only read. Other members call the aggregators
 * on each use, so they follow whatever state those hold at the time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Translations.Pak
{
    /// <summary>
    /// Every query is scoped to the FixtureId given at construction, and the captured collections
    /// are never reassigned afterwards.
    /// </summary>
    public class GameContext
    {
        private readonly GameSetupAggregator gameSetupAggregator;
        private readonly ActionLogAggregator actionLogAggregator;
        private readonly PlayersOnPitchAggregator playersOnPitchAggregator;
        private readonly PhaseAggregator phaseAggregator;
        private readonly ScoreCalculator scoreCalculator;
        /// <summary>
        /// Per-team map from player id to player; ToDictionary throws on a duplicate id, so
        /// construction fails if a team lists a player twice.
        /// </summary>
        private readonly TeamsValue<Dictionary<int, Player>> teamsActivePlayers;
        private readonly TeamsValue<Dictionary<int, PlayerPlayTime>> teamsPlayerPlayTimes;
        private readonly TeamsGoalKeepers playedGoalkeepers;
        private readonly TeamsValue<int[]> playersPlayedInPenaltyShootout;
        /// <summary>
        /// Keyed by the game action id of each substitution change, ejections included;
        /// IsGoalkeeperChange looks entries up by substitution id.
        /// </summary>
        private readonly Dictionary<int, SubstitutionChange> subChanges;
        /// <summary>
        /// Ids only, so IsActionInPeriodBreak is a set lookup rather than a scan of the
        /// play-by-play.
        /// </summary>
        private readonly HashSet<int> actionsInPeriodBreak;
        /// <summary>
        /// Null when the play-by-play calculator finds no winning goal; both winning-goal checks
        /// test for this first.
        /// </summary>
        private readonly ScoringAction winningGoal;

        public GameContext(
            string fixtureId,
            GameSetupAggregator gameSetupAggregator,
            BoxStatsCalculator boxStatsCalculator,
            ScoreCalculator scoreCalculator,
            PlayByPlayCalculator playByPlayCalculator,
            ActionLogAggregator actionLogAggregator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            PlayerPlayTimeCalculator playTimeCalculator,
            PhaseAggregator phaseAggregator)
        {
            FixtureId = fixtureId;
            AwayTeamId = gameSetupAggregator.GetAwayTeamId(fixtureId);
            HomeTeamId = gameSetupAggregator.GetHomeTeamId(fixtureId);

            this.gameSetupAggregator = gameSetupAggregator;
            this.actionLogAggregator = actionLogAggregator;
            this.playersOnPitchAggregator = playersOnPitchAggregator;
            this.phaseAggregator = phaseAggregator;
            this.scoreCalculator = scoreCalculator;

            // Must run before the box-stats and play-time calls below, which both take this time;
            // with an empty action log it falls back to zero in the first half.
            var lastActionTime = GetLastActionPhaseTime().Time;
            // The current period id is passed to the play-time calculator alongside the last
            // action time.
            var phase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;

            FullBoxStats = boxStatsCalculator.GetBoxStats(fixtureId, lastActionTime);
            PeriodBoxStats = boxStatsCalculator.GetBoxStatsByPeriod(fixtureId);
            HalvesScores = scoreCalculator.GetHalvesScores(fixtureId);
            ScoringActions = playByPlayCalculator.GetSuccessfulScoringActions(FixtureId);
            Bookings = playByPlayCalculator.GetBookings(FixtureId);
            winningGoal = playByPlayCalculator.GetWinningGoalOrDefault(FixtureId);
            PenaltyShootoutKicks = playByPlayCalculator.GetPenaltyShootoutKicks(FixtureId);
            PlayByPlayWithPhaseActions = playByPlayCalculator.GetPlayByPlayWithPhaseActions(FixtureId);

            Rules = gameSetupAggregator.GetGameRules(FixtureId);

            // One dictionary per team, built from the active players only, so later lookups miss
            // any player not returned here.
            teamsActivePlayers = TeamsValue.Of(tId => gameSetupAggregator.GetActivePlayers(fixtureId, tId).ToDictionary(p => p.Id, p => p));
            teamsPlayerPlayTimes = TeamsValue.Of(tId => playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, lastActionTime, phase, tId));

            // ToDictionary throws if two changes share a GameActionId.
            subChanges = playersOnPitchAggregator.GetSubstitutionChangesIncludingEjections(FixtureId).ToDictionary(s => s.GameActionId, s => s);
            playedGoalkeepers = this.playersOnPitchAggregator.GetAllPlayedGoalKeepers(fixtureId);

            // Depends on PenaltyShootoutKicks being set above; kicks with no player id are left
            // out, so such kicks never mark anyone as a shootout participant.
            playersPlayedInPenaltyShootout = TeamsValue.Of(
                tId => PenaltyShootoutKicks
                    .Where(p => p.Team == tId && p.PlayerId.HasValue)
                    .Select(p => p.PlayerId.Value)
                    .ToArray());

            actionsInPeriodBreak = new HashSet<int>(playByPlayCalculator.GetActionsInPeriodBreak(FixtureId).Select(a => a.Id));
        }

        public string FixtureId { get; }
        public TeamId HomeTeamId { get; }
        public TeamId AwayTeamId { get; }

        public HalvesScores HalvesScores { get; }
        public BoxStats FullBoxStats { get; }
        public BoxStatsByPeriod[] PeriodBoxStats { get; }
        public ScoringAction[] ScoringActions { get; }
        public Booking[] Bookings { get; }
        public Rules Rules { get; }

        /// <summary>
        /// Asked of the phase aggregator on every read, so it stays null until that aggregator
        /// reports an end time.
        /// </summary>
        public DateTime? GameFinishTimeUtc => phaseAggregator.GetGameEndTime(FixtureId);

        public Team GetTeam(TeamId teamId) => gameSetupAggregator.GetTeam(FixtureId, teamId);

        public Player[] GetStarters(TeamId teamId) => gameSetupAggregator.GetStarters(FixtureId, teamId);

        /// <summary>
        /// A team whose starting goalkeeper id is missing or not among the active players gets
        /// null, because TryGetPlayer leaves the out value null on failure.
        /// </summary>
        public TeamsValue<Player> GetStartingGoalkeepers()
        {
            var starters = playersOnPitchAggregator.GetStarters(FixtureId);
            return TeamsValue
                .Of(starters.GetTeamGoalkeeper)
                .Map((tId, gkId) =>
                {
                    TryGetPlayer(tId, gkId, out var goalkeeper);
                    return goalkeeper;
                });
        }

        /// <summary>
        /// Uses LongTeamCode unless it is blank, else ShortTeamCode, else empty. At a neutral venue
        /// the prefix is the code's first character, otherwise "H" or "V". Example: code "ABC"
        /// gives "HABC" for the home team, "VABC" for the away team and "AABC" at a neutral venue;
        /// a null IsNeutralVenue counts as not neutral.
        /// </summary>
        public string GetAltavanTeamId(TeamId teamId)
        {
            var team = gameSetupAggregator.GetTeam(FixtureId, teamId);
            var shortcode = (string.IsNullOrWhiteSpace(team.LongTeamCode) ? team.ShortTeamCode : team.LongTeamCode) ?? string.Empty;

            var gameDetails = gameSetupAggregator.GetGameDetails(FixtureId);
            var prefix = gameDetails.IsNeutralVenue == true
                ? shortcode.Substring(0, Math.Min(1, shortcode.Length))
                : GetHomeOrVisitor(teamId);

            return prefix + shortcode;
        }

        public bool PlayedAsGoalkeeper(TeamId team, int playerId) => playedGoalkeepers.GetTeamValue(team).Contains(playerId);

        /// <summary>
        /// A first entry during the shootout does not count as playing in the game, but such a
        /// player can still qualify through the goalkeeper or shootout checks.
        /// </summary>
        public bool ParticipatedInGame(TeamId teamId, int playerId)
        {
            var playTime = GetPlayerPlayTime(teamId, playerId);
            var playedInGame = playTime.GetInitialEntryGameTime() != null &&
                               playTime.GetInitialEntryGameTime().Phase.Type != PhaseType.Shootout;
            var playedAsGoalkeeper = PlayedAsGoalkeeper(teamId, playerId);
            var playedInShootout = PlayedInPenaltyShootout(teamId, playerId);
            return playedInGame || playedAsGoalkeeper || playedInShootout;
        }

        public IReadOnlyList<Action> PlayByPlayWithPhaseActions { get; }

        public PenaltyShootoutKick[] PenaltyShootoutKicks { get; }

        public bool PlayedInPenaltyShootout(TeamId teamId, int playerId) => playersPlayedInPenaltyShootout.GetTeamValue(teamId).Contains(playerId);

        /// <summary>
        /// Returns null when the aggregator reports no goalkeeper on the pitch for that team at
        /// that action.
        /// </summary>
        public TeamPlayer GetGoalkeeperDuringActionOrDefault(int actionId, TeamId teamId)
        {
            var goalKeeperId = playersOnPitchAggregator.GetActiveGoalKeeper(FixtureId, teamId, actionId);
            return goalKeeperId == null ? null : new TeamPlayer(teamId, goalKeeperId);
        }

        /// <summary>
        /// Throws KeyNotFoundException when the substitution's id has no entry in subChanges.
        /// </summary>
        public bool IsGoalkeeperChange(Substitution sub) => subChanges[sub.Id].GoalKeeperChange;

        public bool IsActionInPeriodBreak(Action action) => actionsInPeriodBreak.Contains(action.Id);

        /// <summary>
        /// True only when the winning goal is credited to teamId and either has no scorer or is an
        /// own goal, the same test IsTeamScoringAction applies.
        /// </summary>
        public bool TeamScoredWinningGoal(TeamId teamId) => winningGoal != null && winningGoal.PointForTeam() == teamId && (winningGoal.Scorer == null || winningGoal.IsOwnGoal());

        /// <summary>
        /// Own goals never count here, even when the scorer's id matches.
        /// </summary>
        public bool PlayerScoredWinningGoal(TeamId teamId, int playerId) => winningGoal != null && !winningGoal.IsOwnGoal() && winningGoal.Scorer != null && winningGoal.Scorer.TeamId == teamId && winningGoal.Scorer.PlayerId == playerId;

        /// <summary>
        /// The indexer throws for a player missing from the active players; TryGetPlayer is the
        /// form that does not throw.
        /// </summary>
        public Player GetPlayer(TeamId teamId, int playerId) => teamsActivePlayers.GetTeamValue(teamId)[playerId];

        public int CountPlayerGoalsInExtraTime(TeamId teamId, int playerId)
        {
            return CountPlayerGoals(teamId, playerId, g => g.Phase.Type == PhaseType.ExtraTime);
        }

        public int CountPlayerGoalsWithoutAssist(TeamId teamId, int playerId)
        {
            return CountPlayerGoals(teamId, playerId, g => g.Assist == null && g.SecondAssist == null);
        }

        /// <summary>
        /// Looks only at the game's first scoring action, so the result is 0 or 1. If that first
        /// action is an own goal the result is 0, even when the player scores later.
        /// </summary>
        public int CountPlayerFirstGoals(TeamId teamId, int playerId)
        {
            return ScoringActions
                .Take(1)
                .Where(s => !s.IsOwnGoal())
                .Count(g => g.Scorer?.TeamId == teamId && g.Scorer?.PlayerId == playerId);
        }

        public int CountTeamGoalsInExtraTime(TeamId teamId)
        {
            return CountTeamGoals(teamId, p => p.Phase.Type == PhaseType.ExtraTime);
        }

        public int CountTeamGoalsWithoutAssist(TeamId teamId)
        {
            return CountTeamGoals(teamId, p => p.Assist == null && p.SecondAssist == null);
        }

        /// <summary>
        /// Also limited to the first scoring action: it returns 1 only when that action is credited
        /// to the team and has no scorer or is an own goal.
        /// </summary>
        public int CountTeamFirstGoals(TeamId teamId)
        {
            return ScoringActions
                .Take(1)
                .Where(s => s.PointForTeam() == teamId && IsTeamScoringAction(s))
                .Count();
        }

        /// <summary>
        /// Sums the selected stat over every player row of the team in the full-game box stats.
        /// </summary>
        public int SumPlayersStats(TeamId teamId, Func<PlayerStats, int> selector) => FullBoxStats.GetTeamBoxStats(teamId).PlayersStats.Select(selector).Sum();
        /// <summary>
        /// Returns one value per entry of PeriodBoxStats, in that order; First throws if the player
        /// has no row in any period.
        /// </summary>
        public int[] SelectPlayerStatsPerPeriod(TeamId teamId, int playerId, Func<PlayerStats, int> selector)
        {
            return PeriodBoxStats
                .Select(b => b.BoxStats.GetTeamBoxStats(teamId))
                .Select(b => b.PlayersStats.First(p => p.PlayerId == playerId))
                .Select(selector)
                .ToArray();
        }

        /// <summary>
        /// Caps the phase count at twice NumberOfHalves. Example: with NumberOfHalves 2 and 5
        /// recorded phases it returns 4; with 3 recorded phases it returns 3.
        /// </summary>
        public int GetNumberOfPhasesPlayedExcludingShootout()
        {
            return Math.Min(gameSetupAggregator.GetGameRules(FixtureId).NumberOfHalves * 2, phaseAggregator.GetPhases(FixtureId).Length);
        }

        /// <summary>
        /// Adds the player's non-own-goal scoring actions in this game, cut off by
        /// TakeWhileInclusive at scoringActionId, to the season goals on the player's competition
        /// statistics, with null statistics treated as 0. GetPlayer throws if the player is not
        /// active.
        /// </summary>
        public int GetSeasonGoalNumberOfPlayer(TeamId teamId, int playerId, int scoringActionId)
        {
            var goalsInThisGame =
                ScoringActions
                    .Where(p => !p.IsOwnGoal() && p.Scorer?.TeamId == teamId && p.Scorer?.PlayerId == playerId)
                    .TakeWhileInclusive(a => a.Id != scoringActionId)
                    .Count();
            return (GetPlayer(teamId, playerId).CompetitionStatistics?.Goals ?? 0) + goalsInThisGame;
        }

        public bool TryGetPlayer(TeamPlayer teamPlayer, out Player player)
        {
            player = null;
            return teamPlayer != null && TryGetPlayer(teamPlayer.TeamId, teamPlayer.PlayerId, out player);
        }

        /// <summary>
        /// Fails without a lookup when teamId is the default value or playerId is null.
        /// </summary>
        public bool TryGetPlayer(TeamId teamId, int? playerId, out Player player)
        {
            player = null;
            return teamId != default(TeamId) && playerId.HasValue && teamsActivePlayers.GetTeamValue(teamId).TryGetValue(playerId.Value, out player);
        }

        /// <summary>
        /// Players with no computed play time get the shared NoPlayTime.Value, so callers never
        /// receive null.
        /// </summary>
        public IPlayerPlayTime GetPlayerPlayTime(TeamId teamId, int playerId)
        {
            return teamsPlayerPlayTimes.GetTeamValue(teamId).TryGetValue(playerId, out var playTime) ? playTime : NoPlayTime.Value;
        }

        public int GetPhaseNumber(Phase phase)
        {
            return phase.GetPeriodNumber(gameSetupAggregator.GetGameRules(FixtureId));
        }

        /// <summary>
        /// Shootout phases are named "S"; every other phase uses its period number under the game
        /// rules.
        /// </summary>
        public string GetPhaseName(Phase phase)
        {
            return phase.Type == PhaseType.Shootout ? "S" : phase.GetPeriodNumber(gameSetupAggregator.GetGameRules(FixtureId)).ToString();
        }

        /// <summary>
        /// A penalty shootout makes the result the default TeamId, which UpdateTeamRecord records
        /// as a tie. Otherwise the team with the higher in-game score is returned.
        /// </summary>
        public TeamId GetWinningTeamId()
        {
            return phaseAggregator.HasPenaltyShootout(FixtureId) ? default(TeamId) : scoreCalculator.GetInGameScore(FixtureId).GetTeamWithHigherStats();
        }

        /// <summary>
        /// The away team is checked first; an id that matches neither team gives an empty string.
        /// </summary>
        public string GetHomeOrVisitor(TeamId teamId)
        {
            if (teamId == AwayTeamId)
            {
                return "V";
            }

            if (teamId == HomeTeamId)
            {
                return "H";
            }

            return string.Empty;
        }

        /// <summary>
        /// A missing record starts from TeamRecord.Zero; when IsConferenceGame is false or null the
        /// stored record is returned unchanged.
        /// </summary>
        public TeamRecord GetTeamConferenceRecord(TeamId teamId, Team team, TeamId winningTeamId)
        {
            var record = team.ConferenceRecord ?? TeamRecord.Zero;

            var gameDetails = gameSetupAggregator.GetGameDetails(FixtureId);
            if (!(gameDetails.IsConferenceGame ?? false))
            {
                return record;
            }

            return UpdateTeamRecord(teamId, record, winningTeamId);
        }

        public TeamRecord GetTeamCompetitionRecord(TeamId teamId, Team team, TeamId winningTeamId)
        {
            var record = team.CompetitionRecord ?? TeamRecord.Zero;
            return UpdateTeamRecord(teamId, record, winningTeamId);
        }

        /// <summary>
        /// The checks run in this order: an unfinished or abandoned game leaves the record as it
        /// is, a default winner adds a tie, a different winner adds a loss, and otherwise a win is
        /// added.
        /// </summary>
        private TeamRecord UpdateTeamRecord(TeamId teamId, TeamRecord record, TeamId winningTeamId)
        {
            if (!phaseAggregator.IsGameEnded(FixtureId) || phaseAggregator.IsGameAbandoned(FixtureId))
            {
                return record;
            }

            if (winningTeamId == default(TeamId))
            {
                return record.IncreaseTies();
            }

            if (winningTeamId != teamId)
            {
                return record.IncreaseLosses();
            }

            return record.IncreaseWins();
        }

        /// <summary>
        /// Takes the first action of the reversed enumeration, so the result comes from one action
        /// at most.
        /// </summary>
        private PhaseTime GetLastActionPhaseTime()
        {
            var action = actionLogAggregator.ReverseEnumerateActions(FixtureId).FirstOrDefault();
            return action != null
                ? new PhaseTime(action.Phase, action.Time)
                : new PhaseTime(Phase.FirstHalf, TimeSpan.Zero);
        }

        /// <summary>
        /// Own goals are filtered out before the scorer is matched, and the predicate then narrows
        /// the count.
        /// </summary>
        private int CountPlayerGoals(TeamId teamId, int playerId, Func<ScoringAction, bool> predicate)
        {
            return ScoringActions
                .Where(s => !s.IsOwnGoal())
                .Where(s => s.Scorer?.TeamId == teamId && s.Scorer?.PlayerId == playerId)
                .Count(predicate);
        }

        private int CountTeamGoals(TeamId teamId, Func<ScoringAction, bool> predicate)
        {
            return ScoringActions
                .Where(s => s.PointForTeam() == teamId && IsTeamScoringAction(s))
                .Count(predicate);
        }

        /// <summary>
        /// True for actions with no recorded scorer or for own goals; the team goal counts only
        /// include such actions.
        /// </summary>
        private static bool IsTeamScoringAction(ScoringAction scoringAction)
        {
            return scoringAction.Scorer == null || scoringAction.IsOwnGoal();
        }
    }
}
