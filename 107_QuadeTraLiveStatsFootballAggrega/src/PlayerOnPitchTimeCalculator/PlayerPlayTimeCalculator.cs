/*
 * Builds per-player time records for one team of a fixture by replaying the play-by-play, then
 * writes box-score minutes from them. Records start from the team's starters in the first half at
 * time zero. Substitutions, ejecting bookings, goalkeeper changes, phase starts and ends, and
 * shootout player changes are then applied in play-by-play order. Finally every record is closed
 * at the current phase time. The finished records feed both the goalkeeper choice and the box
 * stats, where minutes are capped by the phase or game length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator
{
    public sealed class PlayerPlayTimeCalculator
    {
        private readonly PlayByPlayCalculator _playByPlayCalculator;
        private readonly PlayersOnPitchAggregator _playersOnPitchAggregator;
        private readonly PhaseAggregator _phaseAggregator;
        private readonly GameSetupAggregator _gameSetupAggregator;

        public PlayerPlayTimeCalculator(PlayByPlayCalculator playByPlayCalculator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            PhaseAggregator phaseAggregator,
            GameSetupAggregator gameSetupAggregator)
        {
            _playByPlayCalculator = playByPlayCalculator;
            _playersOnPitchAggregator = playersOnPitchAggregator;
            _phaseAggregator = phaseAggregator;
            _gameSetupAggregator = gameSetupAggregator;
        }

        public Dictionary<int, PlayerPlayTime> CalculatePlayersPlayTimes(string fixtureId, TimeSpan currentPhaseTime, Phase phase, TeamId teamId)
        {
            return CalculatePlayersPlayTimes(fixtureId, teamId, currentPhaseTime, phase);
        }

        /// <summary>
        /// Builds whole-game records (null phase) and, for each team, keeps the goalkeepers with
        /// the most time in goal. If exactly one holds the top time, that goalkeeper is returned;
        /// otherwise the starting goalkeeper is. For example, 60:00 against 30:00 picks the first,
        /// while 45:00 against 45:00 falls back to the starter.
        /// </summary>
        public TeamsValue<int?> GetMostPlayedOrStartingGoalkeepers(string fixtureId, TimeSpan currentPhaseTime)
        {
            var startingGks = _playersOnPitchAggregator.GetStarters(fixtureId).TeamsGoalkeepers;
            var mostPlayedGks = _playersOnPitchAggregator.GetAllPlayedGoalKeepers(fixtureId);

            var playerGameTimes = TeamsValue.Teams.Map(tId => CalculatePlayersPlayTimes(fixtureId, currentPhaseTime, null, tId));

            return mostPlayedGks
                .Map((TeamId tId, int[] gks) => gks.Select(gkId => playerGameTimes.GetTeamValue(tId)[gkId]).ToArray())
                .Map(gks => gks.MaxByMultiple(t => t.GetTotalTimeAsGoalkeeper().GameClock))
                .Map((tId, gks) => gks.Count == 1 ? gks.Single().PlayerId : startingGks.GetTeamValue(tId));
        }

        /// <summary>
        /// Order matters, because each event opens a segment or sets the end of the latest segment
        /// of a record.
        /// </summary>
        private Dictionary<int, PlayerPlayTime> CalculatePlayersPlayTimes(string fixtureId, TeamId teamId, TimeSpan currentPhaseTime, Phase phase)
        {
            var playTimes = GetTeamStartersPlayTime(fixtureId, teamId);
            // Substitutions, ejecting bookings and goalkeeper changes pass only for this team;
            // phase starts, phase ends and shootout changes pass for every team.
            var events = _playByPlayCalculator.GetPlayByPlayWithPhaseActions(fixtureId).Where(e => IsActionAffectingPlayTime(e, teamId)).ToArray();

            foreach (var pbpAction in events)
            {
                ApplyEvent(playTimes, pbpAction, fixtureId);
            }

            FinishPlayTimes(fixtureId, phase, playTimes, currentPhaseTime);

            return playTimes;
        }

        private void ApplyEvent(IDictionary<int, PlayerPlayTime> playTimes, ActionLog.Actions.Action pbpEvent, string fixtureId)
        {
            // The end time of the event's own phase, used to hold back minutes for events on or
            // after it.
            var phaseEndTime = GetPhaseEndTime(fixtureId, pbpEvent.Phase);

            switch (pbpEvent)
            {
                case Substitution sub:
                    SubPlayerInAndOut(playTimes, sub, phaseEndTime);
                    break;
                case Booking booking:
                    EndPlayingTimeAfterRedCard(playTimes, booking, phaseEndTime);
                    break;
                case GoalkeeperChange gkChange:
                    ChangeGoalKeeper(playTimes, gkChange, phaseEndTime);
                    break;
                case PenaltyShootoutPlayersChange playerChange:
                    ChangePlayersForPso(playTimes, playerChange);
                    break;
                case PhaseStart phaseStart:
                    StartPlayingTimeAfterPhaseStart(playTimes, phaseStart, fixtureId);
                    break;
                case PhaseEnd phaseEnd:
                    EndPlayingTimeAfterPhaseEnd(playTimes, phaseEnd, phaseEndTime);
                    break;
            }
        }

        /// <summary>
        /// Every player still on the pitch gets a new segment. The clock comes from the event; the
        /// minute comes from the period's start time when the period is known, and from the event
        /// time otherwise.
        /// </summary>
        private void StartPlayingTimeAfterPhaseStart(IDictionary<int, PlayerPlayTime> playTimes,
            PhaseStart phaseStart,
            string fixtureId)
        {
            var period = _phaseAggregator.GetPeriod(fixtureId, phaseStart.Phase);
            var startTime = period?.StartTime ?? phaseStart.Time;
            playTimes.ForEach(p =>
                p.Value.StartAtIfStillOnPitch(
                    phaseStart.Phase,
                    new PlayTimeMark(phaseStart.Time, startTime.CeilingToMinutes())));
        }

        /// <summary>
        /// A booking on or after the phase end takes the phase end minute. A player without a
        /// record gets one opened and closed at the same mark, so they add zero time. FinishAt also
        /// freezes the record, so later events skip this player.
        /// </summary>
        private static void EndPlayingTimeAfterRedCard(
            IDictionary<int, PlayerPlayTime> playTimes,
            Booking booking,
            TimeSpan phaseEndTime)
        {
            if (!booking.TeamMemberId.HasValue)
            {
                return;
            }

            var isAfterPhaseEnd = booking.Time >= phaseEndTime;
            var time = new PlayTimeMark(
                booking.Time,
                isAfterPhaseEnd ? phaseEndTime.CeilingToMinutes() : booking.Time.CeilingToMinutes());

            EnsurePlayerExists(playTimes, booking.TeamMemberId.Value, booking.Phase, time, false)
                .FinishAt(time);
        }

        /// <summary>
        /// Uses the phase end minute rather than the event minute when closing each on-pitch
        /// player's segment.
        /// </summary>
        private static void EndPlayingTimeAfterPhaseEnd(
            IDictionary<int, PlayerPlayTime> playTimes,
            PhaseEnd phaseEnd,
            TimeSpan phaseEndTime)
        {
            playTimes.ForEach(p =>
                p.Value.EndAtIfStillOnPitch(
                    new PlayTimeMark(phaseEnd.Time, phaseEndTime.CeilingToMinutes())));
        }

        /// <summary>
        /// The incoming player inherits the outgoing player's goalkeeper flag, which is read before
        /// SubOut clears it. A returning player gets a new segment; an unknown one gets a new
        /// record. An unknown outgoing player first receives a record starting at the substitution
        /// time, so SubOut closes a zero-length segment.
        /// </summary>
        private static void SubPlayerInAndOut(IDictionary<int, PlayerPlayTime> playTimes, Substitution sub, TimeSpan phaseEndTime)
        {
            var playsAsGoalkeeper = sub.OutPlayerId.HasValue &&
                                    playTimes.TryGetValue(
                                        sub.OutPlayerId.Value,
                                        out var playerPlayTime) &&
                                    playerPlayTime.PlaysAsGoalkeeper;
            var time = FindPlayTimeMarkForSubOrGkChange(sub.Time, phaseEndTime);

            if (sub.InPlayerId.HasValue)
            {
                if (playTimes.TryGetValue(sub.InPlayerId.Value, out var playTimesForIn))
                {
                    playTimesForIn.SubIn(sub.Phase, time, playsAsGoalkeeper);
                }
                else
                {
                    playTimesForIn = new PlayerPlayTime(sub.InPlayerId.Value, sub.Phase, time, playsAsGoalkeeper);
                    playTimes.Add(sub.InPlayerId.Value, playTimesForIn);
                }
            }

            if (sub.OutPlayerId.HasValue)
            {
                EnsurePlayerExists(playTimes, sub.OutPlayerId.Value, sub.Phase, time, false)
                    .SubOut(time);
            }
        }

        /// <summary>
        /// An unknown new goalkeeper is created already in goal, so StartAsGoalKeeper immediately
        /// closes that first segment and opens another in goal. An unknown old goalkeeper is
        /// created as an outfield player before EndAsGoalKeeper splits their segment.
        /// </summary>
        private static void ChangeGoalKeeper(
            IDictionary<int, PlayerPlayTime> playTimes,
            GoalkeeperChange goalkeeperChange,
            TimeSpan phaseEndTime)
        {
            var time = FindPlayTimeMarkForSubOrGkChange(goalkeeperChange.Time, phaseEndTime);

            EnsurePlayerExists(playTimes, goalkeeperChange.NewGoalkeeperId, goalkeeperChange.Phase, time, true)
                .StartAsGoalKeeper(goalkeeperChange.Phase, time);

            var oldGkPlayTimes = EnsurePlayerExists(
                playTimes,
                goalkeeperChange.OldGoalkeeperId,
                goalkeeperChange.Phase,
                time,
                false);

            oldGkPlayTimes.EndAsGoalKeeper(goalkeeperChange.Phase, time);
        }


        /// <summary>
        /// Keeps the action's clock but pulls its minute back when the action, or its
        /// CeilingToTimeSpanMinutes value, reaches the phase end. The minute is then taken from one
        /// minute before the end: with a 45:00 end, an action at 44:30 whose ceiled time reaches
        /// 45:00 gets its minute from 44:00.
        /// </summary>
        private static PlayTimeMark FindPlayTimeMarkForSubOrGkChange(
            TimeSpan actionTime,
            TimeSpan phaseEndTime)
        {
            var actionInGameTime = actionTime.CeilingToTimeSpanMinutes();

            var isAfterPhaseEnd = actionTime >= phaseEndTime || actionInGameTime >= phaseEndTime;
            var time = isAfterPhaseEnd ? phaseEndTime.Subtract(TimeSpan.FromMinutes(1)) : actionTime;

            return new PlayTimeMark(actionTime, time.CeilingToMinutes());
        }

        /// <summary>
        /// Only adds records, starting at the change time, for shootout goalkeepers and takers of
        /// every team in the event that are not yet known; existing records are left unchanged.
        /// </summary>
        private static void ChangePlayersForPso(
            IDictionary<int, PlayerPlayTime> playTimes,
            PenaltyShootoutPlayersChange playerChange)
        {
            var time = new PlayTimeMark(playerChange.Time, playerChange.Time.CeilingToMinutes());

            playerChange.TeamsGoalkeepers.ForEachTeam((teamId, gk) =>
            {
                EnsurePlayerExists(playTimes, gk, playerChange.Phase, time, true);
            });

            playerChange.TeamsTakers.ForEachTeam((teamId, takers) =>
            {
                takers.ForEach(taker =>
                {
                    EnsurePlayerExists(playTimes, taker, playerChange.Phase, time, false);
                });
            });
        }

        /// <summary>
        /// Returns the existing record, or creates one whose first segment starts at the given
        /// mark, so a player first seen in a later event still has an entry.
        /// </summary>
        private static PlayerPlayTime EnsurePlayerExists(IDictionary<int, PlayerPlayTime> playTimes, int playerId, Phase phase, PlayTimeMark time, bool playedAsGoalKeeper)
        {
            if (!playTimes.TryGetValue(playerId, out var playerTimes))
            {
                playerTimes = new PlayerPlayTime(playerId, phase, time, playedAsGoalKeeper);
                playTimes.Add(playerId, playerTimes);
            }

            return playerTimes;
        }

        /// <summary>
        /// A starter is in goal only when their id matches the team's starting goalkeeper.
        /// </summary>
        private Dictionary<int, PlayerPlayTime> GetTeamStartersPlayTime(string fixtureId, TeamId teamId)
        {
            var starters = _playersOnPitchAggregator.GetStarters(fixtureId);
            var starterIds = starters.GetTeamPlayers(teamId);
            var startingGkId = starters.GetTeamGoalkeeper(teamId);

            return starterIds
                .ToDictionary(
                    pId => pId,
                    pId => new PlayerPlayTime(pId, Phase.FirstHalf, PlayTimeMark.Zero, pId == startingGkId));
        }

        /// <summary>
        /// Uses the given phase's period, or the current one for a null phase, and closes every
        /// record with the current phase time as its clock. Once the period has ended or its end
        /// time is reached, the minute is the phase end minute; before that, it is the current
        /// time's minute. With golden goal enabled, in extra time, with a winning goal and the
        /// period finished, the current time's minute is used instead.
        /// </summary>
        private void FinishPlayTimes(
            string fixtureId,
            Phase phase,
            Dictionary<int, PlayerPlayTime> playTimes,
            TimeSpan currentPhaseTime)
        {
            var period = phase != null
                ? _phaseAggregator.GetPeriod(fixtureId, phase)
                : _phaseAggregator.GetCurrentPeriod(fixtureId);

            var phaseEndTime = GetPhaseEndTime(fixtureId, period.Id);

            var gameIsFinished = period.IsEnded || phaseEndTime <= currentPhaseTime;

            var isGoldenEnabled = _gameSetupAggregator.GetGameRules(fixtureId).IsGoldenGoalEnabled;
            var isExtraTime = period.IsExtraTime;
            var isGoalWinning = _playByPlayCalculator.GetWinningGoalOrDefault(fixtureId) is not null;

            var finishTime = isGoldenEnabled && isExtraTime && isGoalWinning && gameIsFinished
                ? new PlayTimeMark(
                    gameClock: currentPhaseTime,
                    minute: currentPhaseTime.CeilingToMinutes())
                : new PlayTimeMark(
                    gameClock: currentPhaseTime,
                    minute: gameIsFinished ? phaseEndTime.CeilingToMinutes() : currentPhaseTime.CeilingToMinutes());

            // Records already finished, such as after a red card, are left unchanged.
            playTimes.ForEach(p =>
                p.Value.FinishAt(finishTime));
        }

        /// <summary>
        /// Team one's player stats are used for TeamOne, and team two's for any other id.
        /// </summary>
        public void FillBoxStatsPlayerPlayTimes(
            string fixtureId,
            Phase phase,
            TimeSpan currentPhaseTime,
            BoxStats.BoxStats boxStats,
            TeamId teamId,
            Dictionary<int, PlayerPlayTime> playTimes)
        {
            FillPlayerPlayTimes(fixtureId, phase, currentPhaseTime, playTimes, teamId == TeamId.TeamOne ? boxStats.TeamOneBoxStats.PlayersStats : boxStats.TeamTwoBoxStats.PlayersStats);
        }

        /// <summary>
        /// A null phase writes whole-game totals; otherwise only that phase's totals are written.
        /// Minutes come from the summed minute and are capped, while goalkeeper time is the summed
        /// game clock. Players without a record get zero minutes, and their goalkeeper time is left
        /// as it was.
        /// </summary>
        private void FillPlayerPlayTimes(string fixtureId,
            Phase phase,
            TimeSpan currentPhaseTime,
            IReadOnlyDictionary<int, PlayerPlayTime> playTimes,
            IEnumerable<PlayerStats> playerStats)
        {
            foreach (var playerStat in playerStats)
            {
                if (playTimes.ContainsKey(playerStat.PlayerId))
                {
                    var totalPlayTime = phase == null ? playTimes[playerStat.PlayerId].GetTotalTime() : playTimes[playerStat.PlayerId].GetTotalTimeInPhase(phase);
                    var totalGkPlayTime = phase == null ? playTimes[playerStat.PlayerId].GetTotalTimeAsGoalkeeper() : playTimes[playerStat.PlayerId].GetTotalTimeAsGoalkeeperInPhase(phase);
                    playerStat.PlayingMinutes = CutOffExcessiveMinutes(fixtureId, phase, totalPlayTime.Minute, currentPhaseTime);
                    playerStat.PlayingMinutesAsGoalKeeper = totalGkPlayTime.GameClock;
                }
                else
                {
                    playerStat.PlayingMinutes = 0;
                }
            }
        }

        /// <summary>
        /// For a given phase, the cap is that phase's length in minutes. For the whole game, it is
        /// the earlier of the current period's end time and the given time. With no current period
        /// the cap is 0, which zeroes every player's minutes.
        /// </summary>
        private int GetMaximumTimeInMinutes(string fixtureId, Phase phase, TimeSpan currentPhaseOrPlayerTime)
        {
            if (phase == null)
            {
                var period = _phaseAggregator.GetCurrentPeriod(fixtureId);

                if (period == null)
                {
                    return 0;
                }

                var periodEndTime = _gameSetupAggregator
                    .GetPhaseEndTimesProvider(fixtureId)
                    .GetPhaseEndTime(period.Id.Type, period.Id.Number);

                var timeToUse = periodEndTime < currentPhaseOrPlayerTime
                    ? periodEndTime
                    : currentPhaseOrPlayerTime;

                return timeToUse.CeilingToMinutes();
            }

            return _gameSetupAggregator.GetPhaseLength(fixtureId, phase).CeilingToMinutes();
        }

        /// <summary>
        /// A cap of 90 with 92 played gives 90, while 85 played stays 85.
        /// </summary>
        private int CutOffExcessiveMinutes(string fixtureId, Phase phase, int playerPlayTime, TimeSpan currentPhaseTime)
        {
            var maxTime = GetMaximumTimeInMinutes(fixtureId, phase, currentPhaseTime);
            if (maxTime < playerPlayTime)
            {
                return maxTime;
            }
            return playerPlayTime;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so each team check applies only to its own event type,
        /// and bookings count only when they eject.
        /// </summary>
        private static bool IsActionAffectingPlayTime(ActionLog.Actions.Action e, TeamId teamId)
        {
            return e is Substitution { TeamId: var subTeamId } && subTeamId == teamId ||
                   e is Booking { TeamId: var bookingTeamId, IsEjecting: true } && bookingTeamId == teamId ||
                   e is GoalkeeperChange { TeamId: var gkTeamId } && gkTeamId == teamId ||
                   e is PhaseStart ||
                   e is PhaseEnd ||
                   e is PenaltyShootoutPlayersChange;
        }

        private TimeSpan GetPhaseEndTime(string fixtureId, Phase phase)
        {
            return _gameSetupAggregator.GetPhaseEndTimesProvider(fixtureId).GetPhaseEndTime(phase);
        }
    }
}
