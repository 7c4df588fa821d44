/*
 * Gathers one fixture's game data from several aggregators and calculators into one object that
 * the translation code queries. The constructor computes most results once and keeps them in
 * read-only fields: box stats, halves scores, scoring actions, bookings, the winning goal,
 * shootout kicks, active players, play times, substitution changes and the goalkeepers who played.
 * Box stats and play times are cut off at the time of the last logged action. Other members ask
 * the aggregators again on each call, so they can reflect newer data than these snapshots:
 * play-by-play, finish time, phase numbers, the winning team and the ended or abandoned state.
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
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions;
using ScoringActionExtensions = QuadeTra.LiveStats.Football.Aggregators.ScoreStats.ActionExtensions;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations.Pak
{
    public class GameContext
    {
        private readonly GameSetupAggregator gameSetupAggregator;
        private readonly ActionLogAggregator actionLogAggregator;
        private readonly PlayersOnPitchAggregator playersOnPitchAggregator;
        private readonly PhaseAggregator phaseAggregator;
        private readonly PlayByPlayCalculator playByPlayCalculator;
        private readonly ScoreCalculator scoreCalculator;

        /// <summary>
        /// Each team's active players, keyed by player id, built once in the constructor and read
        /// by GetPlayer and TryGetPlayer.
        /// </summary>
        private readonly TeamsValue<Dictionary<int, Player>> teamsActivePlayers;
        private readonly TeamsValue<Dictionary<int, PlayerPlayTime>> teamsPlayerPlayTimes;
        private readonly TeamsGoalKeepers playedGoalkeepers;
        /// <summary>
        /// Keyed by GameActionId, while IsGoalkeeperChange looks entries up by the substitution's
        /// Id, so the two ids must match.
        /// </summary>
        private readonly Dictionary<int, SubstitutionChange> subChanges;
        /// <summary>
        /// May be null, since every use checks for null first.
        /// </summary>
        private readonly ScoringAction winningGoal;


        public GameContext(string fixtureId,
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
            this.playByPlayCalculator = playByPlayCalculator;
            this.scoreCalculator = scoreCalculator;

            // With no logged actions, this falls back to time zero in the first half, so box stats
            // and play times are computed up to zero. Only the time is passed on and the phase is
            // dropped.
            var lastActionTime = GetLastActionPhaseTime().Time;
            FullBoxStats = boxStatsCalculator.GetBoxStats(fixtureId, lastActionTime);
            PeriodBoxStats = boxStatsCalculator.GetBoxStatsByPeriod(fixtureId);
            HalvesScores = scoreCalculator.GetHalvesScores(fixtureId);
            ScoringActions = playByPlayCalculator.GetSuccessfulScoringActions(FixtureId);
            Bookings = playByPlayCalculator.GetBookings(FixtureId);
            winningGoal = playByPlayCalculator.GetWinningGoalOrDefault(FixtureId);
            PenaltyShootoutKicks = playByPlayCalculator.GetPenaltyShootoutKicks(FixtureId);
            // ToDictionary throws if a team lists the same player id twice.
            teamsActivePlayers = TeamsValue.Of(tId => gameSetupAggregator.GetActivePlayers(fixtureId, tId)
                .ToDictionary(p => p.Id, p => p));
            teamsPlayerPlayTimes = TeamsValue.Of(tId => playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, lastActionTime, null, tId));
            subChanges = playersOnPitchAggregator.GetSubstitutionChangesIncludingEjections(FixtureId)
                .ToDictionary(s => s.GameActionId, s => s);
            playedGoalkeepers = this.playersOnPitchAggregator.GetAllPlayedGoalKeepers(fixtureId);
        }

        public string FixtureId { get; }
        public TeamId HomeTeamId { get; }
        public TeamId AwayTeamId { get; }
        /// <summary>
        /// Read from the phase aggregator on every access rather than cached.
        /// </summary>
        public DateTime? GameFinishTimeUtc => phaseAggregator.GetGameEndTime(FixtureId);
               
        /// <summary>
        /// Turns elapsed time into time remaining in the phase by subtracting from the phase end
        /// given by the game rules. For example, a phase ending at 45:00 and a time of 30:00 give
        /// 15:00, and a time past the end gives a negative span.
        /// </summary>
        public TimeSpan ReverseTimeToAltavan(Phase phase, TimeSpan time)
        {
            var gameRules = gameSetupAggregator.GetGameRules(FixtureId);
            var phaseEndTime = phase.GetPhaseEndTime(gameRules);
            return phaseEndTime - time;
        }

        public Player[] GetStarters(TeamId teamId)
        {
            return gameSetupAggregator.GetStarters(FixtureId, teamId);
        }

        /// <summary>
        /// A team whose starting goalkeeper id is not among its active players gets a null Player,
        /// because TryGetPlayer's result is ignored.
        /// </summary>
        public TeamsValue<Player> GetStartingGoalkeepers()
        {
            return TeamsValue.Of(tId => playersOnPitchAggregator.GetStarters(FixtureId).GetTeamGoalkeeper(tId))
                .Map((tId, gkId) =>
                {
                    TryGetPlayer(tId, gkId, out Player player);
                    return player;
                });
        }

        /// <summary>
        /// True if the player kept goal at any point in the match, not only at the start.
        /// </summary>
        public bool PlayedAsGoalkeeper(TeamId team, int playerId)
        {
            return playedGoalkeepers.GetTeamValue(team).Contains(playerId);
        }

        public Action[] GetPlayByPlay()
        {
            return playByPlayCalculator.GetPlayByPlayWithPhaseActions(FixtureId);
        }
        public PenaltyShootoutKick[] PenaltyShootoutKicks { get; }

        /// <summary>
        /// Returns null when the aggregator reports no goalkeeper on the pitch for that team at
        /// that action.
        /// </summary>
        public TeamPlayer GetGoalkeeperDuringActionOrDefault(int actionId, TeamId teamId)
        {
            int? gkId = playersOnPitchAggregator.GetActiveGoalKeeper(FixtureId, teamId, actionId);
            return gkId is null ? null : new TeamPlayer(teamId, gkId.Value);
        }

        public bool IsGoalkeeperChange(Substitution sub)
        {
            // Throws KeyNotFoundException when the substitution's Id has no matching change.
            return subChanges[sub.Id].GoalKeeperChange;
        }

        /// <summary>
        /// Team-level credit applies only when the winning goal has no recorded scorer or is an own
        /// goal, with PointForTeam naming the benefiting team. A normal goal with a named scorer is
        /// credited through PlayerScoredWinningGoal instead.
        /// </summary>
        public bool TeamScoredWinningGoal(TeamId teamId)
        {
            return winningGoal != null && winningGoal.PointForTeam() == teamId && (winningGoal.Scorer == null || winningGoal.IsOwnGoal());
        }

        public bool PlayerScoredWinningGoal(TeamId teamId, int playerId)
        {
            // Own goals never credit a player, even when a scorer is recorded.
            return winningGoal != null && !winningGoal.IsOwnGoal() && winningGoal.Scorer?.TeamId == teamId && winningGoal.Scorer?.PlayerId == playerId;
        }

        public HalvesScores HalvesScores { get; }
        public BoxStats FullBoxStats { get; }
        public BoxStatsByPeriod[] PeriodBoxStats { get; }
        public ScoringAction[] ScoringActions { get; }
        public Booking[] Bookings { get; }

        public Player GetPlayer(TeamId teamId, int playerId)
        {
            // Throws KeyNotFoundException for a player who is not active; TryGetPlayer is the
            // tolerant form.
            return teamsActivePlayers.GetTeamValue(teamId)[playerId];
        }
        
        /// <summary>
        /// Shootouts are not considered a period in the file specs
        /// </summary>
        public int GetNumberOfPhasesPlayedExcludingShootout()
        {
            // Caps the count of logged phases at twice NumberOfHalves. With NumberOfHalves of 2,
            // the result is at most 4, even when more phases were logged.
            return Math.Min(
                gameSetupAggregator.GetGameRules(FixtureId).NumberOfHalves * 2,
                phaseAggregator.GetPhases(FixtureId).Length);
        }

        public int GetSeasonGoalNumberOfPlayer(TeamId teamId, int playerId, int scoringActionId)
        {
            // Counts this player's non-own goals, in the order ScoringActions holds them, up to
            // the goal with scoringActionId. For example, with the player's goals at ids 10, 14
            // and 20 and scoringActionId 14, the count is 2 when TakeWhileInclusive keeps the
            // matching goal.
            var goalsScoredBeforeAction = ScoringActions
                .Where(p => !p.IsOwnGoal() && p.Scorer?.TeamId == teamId && p.Scorer?.PlayerId == playerId)
                .TakeWhileInclusive(p => p.Id != scoringActionId)
                .Count();

            // GetPlayer throws for a player who is not active. Missing competition stats count as
            // 0 prior goals, so 7 earlier goals plus a count of 2 give 9.
            var playerCompetitionStats = GetPlayer(teamId, playerId).CompetitionStatistics;
            var goalsFromHistory = playerCompetitionStats?.Goals ?? 0;

            return goalsFromHistory + goalsScoredBeforeAction;
        }

        public bool TryGetPlayer(TeamPlayer teamPlayer, out Player player)
        {
            player = null;
            // A null teamPlayer returns false with player left null.
            return teamPlayer != null && TryGetPlayer(teamPlayer.TeamId, teamPlayer.PlayerId, out player);
        }

        public bool TryGetPlayer(TeamId teamId, int? playerId, out Player player)
        {
            player = null;
            // False, with player null, for TeamId.None, a null id, or an id not among the team's
            // active players.
            return teamId != TeamId.None && playerId != null && teamsActivePlayers.GetTeamValue(teamId).TryGetValue(playerId.Value, out player);
        }

        public IPlayerPlayTime GetPlayerPlayTime(TeamId teamId, int playerId)
        {
            // Players without a computed play time get NoPlayTime.Value rather than null.
            if (!teamsPlayerPlayTimes.GetTeamValue(teamId).TryGetValue(playerId, out var playerPlayTime))
            {
                return NoPlayTime.Value;
            }

            return playerPlayTime;
        }

        public int GetPhaseNumber(Phase phase)
        {
            var gameRules = gameSetupAggregator.GetGameRules(FixtureId);
            return phase.GetPeriodNumber(gameRules);
        }

        public string GetPhaseName(Phase phase)
            => phase.Type == PhaseType.Shootout ? "S" : GetPhaseNumber(phase).ToString();

        public TeamId GetWinningTeamId()
        {
            // When a shootout was held, its score decides the winner; otherwise the in-game score
            // does. UpdateTeamRecord treats a result of TeamId.None as a tie.
            var score = phaseAggregator.HasPenaltyShootout(FixtureId)
                ? scoreCalculator.GetPenaltyShootoutScore(FixtureId)
                : scoreCalculator.GetInGameScore(FixtureId);
            return score.GetTeamWithHigherStats();
        }

        public TeamRecord GetTeamConferenceRecord(TeamId teamId, Team team, TeamId winningTeamId)
        {
            // A missing stored record starts from TeamRecord.Zero, and a null IsConferenceGame
            // counts as not a conference game. Only conference games change the conference record.
            var conferenceRecord = team.ConferenceRecord ?? TeamRecord.Zero;

            var isConferenceGame = gameSetupAggregator.GetGameDetails(FixtureId).IsConferenceGame ?? false;

            return isConferenceGame ? UpdateTeamRecord(teamId, conferenceRecord, winningTeamId) : conferenceRecord;
        }

        public TeamRecord GetTeamCompetitionRecord(TeamId teamId, Team team, TeamId winningTeamId)
        {
            var competitionRecord = team.CompetitionRecord ?? TeamRecord.Zero;

            return UpdateTeamRecord(teamId, competitionRecord, winningTeamId);
        }

        private TeamRecord UpdateTeamRecord(TeamId teamId, TeamRecord record, TeamId winningTeamId)
        {
            // A game that has not ended, or that was abandoned, leaves the record unchanged, so
            // partial results never count. Otherwise exactly one of ties, losses or wins goes up.
            // For example, a 5-2-1 record for a team that did not win gets one more loss.
            if (!phaseAggregator.IsGameEnded(FixtureId) || phaseAggregator.IsGameAbandoned(FixtureId))
            {
                return record;
            }

            // if it's not won or lost, it must be a tie
            if (winningTeamId == TeamId.None)
            {
                return record.IncreaseTies();
            }
            else if (winningTeamId != teamId)
            {
                return record.IncreaseLosses();
            }
            else
            {
                return record.IncreaseWins();
            }
        }

        private PhaseTime GetLastActionPhaseTime()
        {
            // Enumerating in reverse makes the first action the latest one logged.
            var lastAction = actionLogAggregator.ReverseEnumerateActions(FixtureId).FirstOrDefault();
            return lastAction is null
                ? new PhaseTime(Phase.FirstHalf, TimeSpan.Zero)
                : new PhaseTime(lastAction.Phase, lastAction.Time);
        }
    }
}
