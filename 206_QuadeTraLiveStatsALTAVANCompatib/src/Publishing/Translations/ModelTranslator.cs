/*
 * Builds one XmlGame report for a fixture by pulling results from the injected aggregators and
 * calculators and translating them into the publishing model. GetGame first caches every input the
 * builders need in private properties: game time, scores, box stats, goalkeepers, scoring actions,
 * shootout kicks, team setup and the action log. It then calls the Get* builders, which read those
 * cached values and only query the aggregators again for per-action snapshots such as the score or
 * the players on the pitch after a given action. The builders fill venue, cards, scores,
 * shootouts, status, play-by-play and goalie changes, plus one team element for the away side and
 * one for the home side. Because the cached state belongs to the last GetGame call, no builder can
 * run before GetGame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Versioning;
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
using QuadeTra.LiveStats.Football.Aggregators.Time;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Team = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Team;
using Player = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player;
using Rules = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Rules;
using Official = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.Official;
using CardType = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.CardType;
using WeatherCondition = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.WeatherCondition;
using Model = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using GameDetails = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.GameDetails;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using PlayingPosition = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.PlayingPosition;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Translations
{
    /// <summary>
    /// Holds per-fixture state between GetGame and its private builders. Each GetGame call
    /// overwrites every cached property below before any builder reads them.
    /// </summary>
    public class ModelTranslator
    {
        /// <summary>
        /// Set first in GetGame. Every aggregator query made inside the builders passes this value,
        /// including the helper that also takes a fixture id parameter.
        /// </summary>
        private string FixtureId { get; set; }

        /// <summary>
        /// Game clock at translation time. It bounds the whole-game box stats and the goalkeeper
        /// play times, and it becomes the status clock.
        /// </summary>
        private TimeSpan CurrentGameTime { get; set; }

        /// <summary>
        /// Null until the phase aggregator reports an end. GetVenue writes end time and duration
        /// only when it has a value.
        /// </summary>
        private DateTime? GameEndTimeUtc { get; set; }

        /// <summary>
        /// TeamId.None whenever the fixture had a penalty shootout; otherwise the result of
        /// ScoreInGame.GetTeamWithHigherStats. UpdateTeamRecord treats None as a tie for both
        /// teams.
        /// </summary>
        private TeamId WinningTeamId { get; set; }

        /// <summary>
        /// Whole-game box stats up to CurrentGameTime. GetTeamXmlModel reads team totals and
        /// per-player rows from it.
        /// </summary>
        private BoxStats BoxStats { get; set; }

        /// <summary>
        /// One entry per period, used for line scores and saves-by-period strings. A shootout
        /// column is never part of it and is appended separately by the period helpers.
        /// </summary>
        private BoxStatsByPeriod[] BoxStatsByPeriod { get; set; }

        /// <summary>
        /// Goalkeepers who played, per team. Only players in this list get GoalieStats, and only
        /// their rows feed the team goalie summary.
        /// </summary>
        private TeamsGoalKeepers TeamsGoalKeepers { get; set; }

        /// <summary>
        /// Per team, the ids of players who took a shootout kick. Membership alone is tested, so a
        /// player who kicked twice counts once.
        /// </summary>
        private TeamsValue<int[]> PlayersPlayedInPenaltyShootout { get; set; }

        /// <summary>
        /// Per team, the keeper credited with a tie when the game has no tying goal, chosen by
        /// GetMostPlayedOrStartingGoalkeepers.
        /// </summary>
        private TeamsValue<int?> MostPlayerGoalKeepers { get; set; }

        /// <summary>
        /// Null when the calculator finds no winning goal. Goal summaries compare against it with
        /// null-conditional access, and goalkeeper win/loss records return early without it.
        /// </summary>
        private ScoringAction WinningScoringAction { get; set; }

        /// <summary>
        /// First successful scoring action, or null in a goalless game, in which case no team or
        /// player gets a first goal.
        /// </summary>
        private ScoringAction FirstScoringAction { get; set; }

        /// <summary>
        /// Current score per team. It drives the winner, shutouts, the tie decision for goalkeeper
        /// records and the closing score line of the feed.
        /// </summary>
        private Stats ScoreInGame { get; set; }

        /// <summary>
        /// Successful scoring actions in calculator order. FirstScoringAction is taken from its
        /// first element, and the unassisted and overtime goal counts filter it.
        /// </summary>
        private ScoringAction[] ScoringActions { get; set; }

        /// <summary>
        /// Goals after which the score was level. Only the last one is used, to find the keeper who
        /// earns a tie.
        /// </summary>
        private ScoringActionWithScore[] TyingGoals { get; set; }

        /// <summary>
        /// Shootout kicks from the calculator. They set the shootout goal counts and the per-team
        /// sets of shootout takers.
        /// </summary>
        private PenaltyShootoutKick[] PenaltyShootoutKicks { get; set; }

        /// <summary>
        /// Play-by-play list from the calculator. Staff card counts, fouls without a committer and
        /// tying goals per team are taken from it, while the feed text itself is built from
        /// ActionLogActions.
        /// </summary>
        private Action[] PlayByPlayActions { get; set; }

        /// <summary>
        /// Maps phases to period numbers and supplies the half lengths and number of halves.
        /// </summary>
        private Rules Rules { get; set; }

        /// <summary>
        /// TeamOne and TeamTwo are returned by GetTeam(TeamId). GetTeam(HomeAway) picks between
        /// them by TeamOne's advantage.
        /// </summary>
        private Team TeamOne { get; set; }

        private Team TeamTwo { get; set; }

        /// <summary>
        /// Supplies schedule, time zone offset, venue text, attendance, weather and the ids that
        /// GetGameId falls back through.
        /// </summary>
        private GameDetails GameDetails { get; set; }

        /// <summary>
        /// Squad lists searched by GetPlayer. An id missing from them gives null, and the builders
        /// then fall back to team text, 'unknown player' or empty fields.
        /// </summary>
        private Player[] TeamOnePlayers { get; set; }

        private Player[] TeamTwoPlayers { get; set; }

        /// <summary>
        /// Full action log, materialised once per GetGame call. Cards, score list, shootout list
        /// and every play-by-play line are derived from it, and a later GetGame call replaces it.
        /// </summary>
        public Action[] ActionLogActions { get; set; }


        /// <summary>
        /// Sources queried in GetGame to fill the cache and again inside the builders for
        /// per-action snapshots such as players on the pitch or score after an action.
        /// </summary>
        private readonly ActionLogAggregator actionLog;

        private readonly PhaseAggregator phaseAggregator;

        private readonly BoxStatsCalculator boxStatsCalculator;

        private readonly PlayByPlayCalculator pbpCalculator;

        private readonly GameSetupAggregator gameSetup;

        private readonly ScoreCalculator scoreCalculator;

        private readonly PlayersOnPitchAggregator playersOnPitchAggregator;

        private readonly PlayerPlayTimeCalculator playTimeCalculator;

        private readonly GameTimeAggregator gameTimeAggregator;

        /// <summary>
        /// Only FullVersion is read, for the report's Version field.
        /// </summary>
        private readonly VersionInformation versionInformation;


        /// <summary>
        /// Stores the dependencies only. No fixture state exists until GetGame runs, so the private
        /// builders are unusable before it.
        /// </summary>
        public ModelTranslator(
            ActionLogAggregator actionLog,
            PhaseAggregator phaseAggregator,
            BoxStatsCalculator boxStatsCalculator,
            PlayByPlayCalculator pbpCalculator,
            GameSetupAggregator gameSetup,
            ScoreCalculator scoreCalculator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            PlayerPlayTimeCalculator playTimeCalculator,
            GameTimeAggregator gameTimeAggregator,
            VersionInformation versionInformation)
        {
            this.actionLog = actionLog;
            this.phaseAggregator = phaseAggregator;
            this.boxStatsCalculator = boxStatsCalculator;
            this.pbpCalculator = pbpCalculator;
            this.gameSetup = gameSetup;
            this.scoreCalculator = scoreCalculator;
            this.playersOnPitchAggregator = playersOnPitchAggregator;
            this.playTimeCalculator = playTimeCalculator;
            this.gameTimeAggregator = gameTimeAggregator;
            this.versionInformation = versionInformation;
        }

        /// <summary>
        /// Translates the fixture's current state into a report. The cache is filled in an order
        /// the later steps rely on: ScoreInGame before GetWinningTeam reads it, CurrentGameTime
        /// before box stats and goalkeeper play times, PenaltyShootoutKicks before the per-team
        /// taker sets, and the team, squad and action-log properties before any builder in the
        /// initialiser runs.
        /// </summary>
        public XmlGame GetGame(string fixtureId)
        {
            FixtureId = fixtureId;
            CurrentGameTime = gameTimeAggregator.GetGameTime(FixtureId);
            GameEndTimeUtc = phaseAggregator.GetGameEndTime(FixtureId);
            ScoreInGame = scoreCalculator.GetInGameScore(FixtureId);
            WinningTeamId = GetWinningTeam();
            BoxStats = boxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime);
            BoxStatsByPeriod = boxStatsCalculator.GetBoxStatsByPeriod(FixtureId);
            TeamsGoalKeepers = playersOnPitchAggregator.GetAllPlayedGoalKeepers(FixtureId);
            WinningScoringAction = pbpCalculator.GetWinningGoalOrDefault(FixtureId);
            ScoringActions = pbpCalculator.GetSuccessfulScoringActions(FixtureId);
            // FirstOrDefault gives null for an empty array, which the goal summaries read as no
            // first goal for anyone.
            FirstScoringAction = ScoringActions.FirstOrDefault();
            PenaltyShootoutKicks = pbpCalculator.GetPenaltyShootoutKicks(FixtureId);
            PlayByPlayActions = pbpCalculator.GetPlayByPlay(FixtureId);
            TyingGoals = scoreCalculator.GetTyingGoals(FixtureId);
            // Needs CurrentGameTime and the FixtureId property already set, because the helper
            // uses the parameter for some queries and the property for the current period.
            MostPlayerGoalKeepers = GetMostPlayedOrStartingGoalkeepers(FixtureId, CurrentGameTime);
            // Kicks without a player id are dropped. A team with no kicks gets an empty array, so
            // the membership test in GetPlayer simply finds nothing.
            PlayersPlayedInPenaltyShootout = TeamsValue.Of(
                tId => PenaltyShootoutKicks
                    .Where(p => p.Team == tId && p.PlayerId != null)
                    .Select(p => p.PlayerId.Value).ToArray());
            Rules = gameSetup.GetGameRules(FixtureId);
            TeamOne = gameSetup.GetTeamOne(FixtureId);
            TeamTwo = gameSetup.GetTeamTwo(FixtureId);
            TeamOnePlayers = gameSetup.GetTeamOnePlayers(FixtureId);
            TeamTwoPlayers = gameSetup.GetTeamTwoPlayers(FixtureId);
            GameDetails = gameSetup.GetGameDetails(FixtureId);

            // ToArray runs the enumeration once, so the many builder passes over the log all see
            // the same list rather than enumerating the aggregator again.
            ActionLogActions = actionLog.EnumerateActions(FixtureId).ToArray();

            var xmlGame = new XmlGame
            {
                Generated = DateTime.Now.ToXmlDateFormat(),
                Version = versionInformation.FullVersion,
                Stars = new Star[0],
                Source = "Soccer LiveStats In-Arena Tool",
                Venue = GetVenue(),
                Cards = GetCards(),
                Scores = GetScores(),
                PenaltyShootouts = GetPenaltyShootouts(),
                Status = GetStatus(),
                PlayByPlay = GetPlayByPlay(),
                GoalieChanges = GetGoalieChanges(),
                Teams = new Model.Team[2]
            };
            // Index 0 is the away team and index 1 the home team, whichever of them is TeamOne.
            xmlGame.Teams[0] = GetTeamXmlModel(gameSetup.GetAwayTeamId(fixtureId));
            xmlGame.Teams[1] = GetTeamXmlModel(gameSetup.GetHomeTeamId(fixtureId));

            return xmlGame;
        }

        private Venue GetVenue()
        {
            Team homeTeam = GetTeam(HomeAway.Home);
            Team awayTeam = GetTeam(HomeAway.Away);

            // Local start is ScheduledOn plus the offset from UTC, e.g. scheduled 18:00 with an
            // offset of +02:00 gives 20:00 for both the start date and start time fields.
            DateTime gameStartTime = GameDetails.ScheduledOn + GameDetails.TimeZoneOffsetFromUtc;

            // Period lengths are cast to int, which drops seconds, e.g. a half of 45:30 is
            // published as 45. A null IsConferenceGame or IsNeutralVenue becomes No through
            // TranslateYesNo.
            var venue = new Venue
            {
                Rules = new Model.Rules
                {
                    OvertimeLength = (int)Rules.ExtraTimeHalfLength.TotalMinutes,
                    PeriodLength = (int)Rules.HalfLength.TotalMinutes,
                    Periods = Rules.NumberOfHalves
                },
                ShowingRules = new ShowRules(),
                Officials = gameSetup.GetOfficials(FixtureId).Select(TranslateOfficial).ToArray(),
                GameId = GetGameId(GameDetails),
                HomeTeamName = homeTeam.Name,
                HomeTeamId = GetXmlTeamId(homeTeam),
                AwayTeamName = awayTeam.Name,
                AwayTeamId = GetXmlTeamId(awayTeam),
                GameStartDate = gameStartTime.ToXmlDateFormat(),
                GameStartTime = gameStartTime.ToPakTimeFormat(),
                Location = GameDetails.City,
                Stadium = GameDetails.Venue,
                Attendance = GameDetails.Attendance.ToString(),
                LeagueGame = TranslateYesNo(GameDetails.IsConferenceGame),
                NeutralGame = TranslateYesNo(GameDetails.IsNeutralVenue),
                WeatherCondition = Translate(GameDetails.WeatherCondition)
            };

            // Before an end time is recorded, GameEndTime and GameDuration stay unset on the
            // venue.
            if (GameEndTimeUtc != null)
            {
                // The UTC end is shifted by the same offset as the start, so both times are in the
                // game's local zone.
                var gameEndTime = GameEndTimeUtc.Value + GameDetails.TimeZoneOffsetFromUtc;
                venue.GameEndTime = gameEndTime.ToPakTimeFormat();
                // Duration subtracts ScheduledOn from the UTC end time, e.g. ScheduledOn 15:00 and
                // an end of 16:55 give 01:55 in hour-minute clock format.
                var gameDuration = GameEndTimeUtc.Value - GameDetails.ScheduledOn;
                venue.GameDuration = gameDuration.ToXmlClockHourMinuteFormat();
            }

            return venue;
        }

        /// <summary>
        /// Lists every booking in action log order, including sin bins and second yellows. Numbers
        /// start at 1 and increase by one per card across both teams, e.g. 1, 2, 3.
        /// </summary>
        private Card[] GetCards()
        {
            Booking[] cards = ActionLogActions.OfType<Booking>().ToArray();
            var totalCards = new List<Card>();
            int sequentialPenalty = 1;
            foreach (Booking card in cards)
            {
                // This is the card-list overload that carries Rules for the period number; the
                // one-argument Translate(Booking) builds feed text instead.
                Card xmlCard = Translate(card, Rules);
                xmlCard.SequentialPenaltyNumber = sequentialPenalty;
                sequentialPenalty++;
                totalCards.Add(xmlCard);
            }
            return totalCards.ToArray();
        }

        /// <summary>
        /// Team, side, time and period are always filled. Name and shirt fields stay unset when the
        /// booking has no member id or the id is not in the squad, e.g. a booked staff member.
        /// </summary>
        private Card Translate(Booking booking, Rules rules)
        {
            var xmlCard = new Card
            {
                Type = Translate(booking.CardType),
                Time = booking.Time.ToXmlClockFormat(),
                Period = booking.Phase.GetPeriodNumber(rules),
                TeamId = GetXmlTeamId(GetTeam(booking.TeamId)),
                HomeAway = GetTeamHomeAway(booking.TeamId)
            };

            Player player = GetPlayer(booking.TeamId, booking.TeamMemberId);
            if (player != null)
            {
                xmlCard.CheckName = player.CheckName();
                xmlCard.FullName = player.FullName();
                xmlCard.ShirtNumber = player.Number;
            }
            return xmlCard;
        }

        /// <summary>
        /// Maps domain card types to report card types. A sin bin is published as a yellow card.
        /// Any other value throws.
        /// </summary>
        private CardType Translate(QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType cardType)
        {
            switch (cardType)
            {
                case QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Yellow: return CardType.Yellow;
                case QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Red: return CardType.Red;
                case QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.SecondYellow: return CardType.SecondYellow;
                case QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.SinBin: return CardType.Yellow;
                default: throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null);
            }
        }

        /// <summary>
        /// Actions whose GoalForTeam is None are filtered out before numbering, so numbers stay
        /// consecutive over the published goals: three goals with an unassigned action between them
        /// are still 1, 2, 3.
        /// </summary>
        private Score[] GetScores()
        {
            IEnumerable<ScoringAction> scoringActions = ActionLogActions.OfType<ScoringAction>().Where(s => s.GoalForTeam != TeamId.None);
            var xmlScores = new List<Score>();
            int sequentialGoals = 1;
            foreach (ScoringAction action in scoringActions)
            {
                Score xmlScore = Translate(action, Rules);
                xmlScore.SequentialGoalNumber = sequentialGoals;
                sequentialGoals++;
                xmlScores.Add(xmlScore);
            }
            return xmlScores.ToArray();
        }

        /// <summary>
        /// Team and side come from PointForTeam, not from the scorer's own team id, while the
        /// scorer lookup uses Scorer.TeamId.
        /// </summary>
        private Score Translate(ScoringAction scoringAction, Rules rules)
        {
            var xmlScore = new Score
            {
                HomeAway = GetTeamHomeAway(scoringAction.PointForTeam()),
                ScoringTeamId = GetXmlTeamId(GetTeam(scoringAction.PointForTeam())),
                Period = scoringAction.Phase.GetPeriodNumber(rules),
                Time = scoringAction.Time.ToXmlClockFormat()
            };

            // Null-conditional access makes a missing Scorer give null ids, and GetPlayer returns
            // null, leaving all scorer fields unset.
            Player player = GetPlayer(scoringAction.Scorer?.TeamId, scoringAction.Scorer?.PlayerId);
            if (player != null)
            {
                xmlScore.ScorerShirtNumber = player.Number;
                xmlScore.ScorerFullName = player.FullName();
                xmlScore.CheckName = player.CheckName();

                // A fresh box-stats snapshot is computed at this goal's time, one query per
                // published goal. A scorer without a row counts as 0.
                int scorerGoalsCountBeforeMatch = boxStatsCalculator
                    .GetBoxStats(FixtureId, scoringAction.Time)
                    .GetTeamBoxStats(scoringAction.Scorer.TeamId)
                    .PlayersStats.FirstOrDefault(p => p.PlayerId == scoringAction.Scorer.PlayerId)?.Goals ?? 0;
                // The season count adds the snapshot goals to the competition goals, e.g. 2 goals
                // in the snapshot and 7 competition goals give 9. A null CompetitionStatistics
                // counts as 0.
                int currentSeasonGoals = player.CompetitionStatistics?.Goals ?? 0;
                
                xmlScore.ScorerSeasonGoalsCount = scorerGoalsCountBeforeMatch + currentSeasonGoals;
            }

            // Each assist is looked up on its own, so a second assist name is written even when no
            // first assist is found.
            player = GetPlayer(scoringAction.Assist?.TeamId, scoringAction.Assist?.PlayerId);
            if (player != null)
            {
                xmlScore.FirstAssistFullName = player.FullName();
            }

            player = GetPlayer(scoringAction.SecondAssist?.TeamId, scoringAction.SecondAssist?.PlayerId);
            if (player != null)
            {
                xmlScore.SecondAssistFullName = player.FullName();
            }

            // An empty or null description leaves the field at its default.
            if (!string.IsNullOrEmpty(scoringAction.Description))
            {
                xmlScore.Description = scoringAction.Description;
            }

            return xmlScore;
        }

        /// <summary>
        /// Returns null rather than an empty array when the log holds no shootout kicks. Kicks keep
        /// log order and are not numbered.
        /// </summary>
        private PenaltyShootout[] GetPenaltyShootouts()
        {
            var psoDomainKicks = ActionLogActions.OfType<PenaltyShootoutKick>().ToArray();
            if (psoDomainKicks.Any())
            {
                return psoDomainKicks.Select(TranslatePsoSectionKick).ToArray();
            }
            return null;
        }

        private PenaltyShootout TranslatePsoSectionKick(PenaltyShootoutKick psoDomainKick)
        {
            var psoXmlKick = new PenaltyShootout
            {
                HomeAway = GetTeamHomeAway(psoDomainKick.Team),
                TeamId = GetXmlTeamId(GetTeam(psoDomainKick.Team)),
                Outcome = Translate(psoDomainKick.Outcome)
            };

            Player player = GetPlayer(psoDomainKick.Team, psoDomainKick.PlayerId);
            if (player != null)
            {
                psoXmlKick.ShirtNumber = player.Number;
                psoXmlKick.FullName = player.FullName();
            }

            return psoXmlKick;
        }

        /// <summary>
        /// A null outcome maps to Empty. Goal maps to Made and every other outcome to Missed.
        /// </summary>
        private PenaltyShootoutOutcome Translate(PenaltyOutcome? outcome)
        {
            if (!outcome.HasValue)
            {
                return PenaltyShootoutOutcome.Empty;
            }

            return outcome.Value == PenaltyOutcome.Goal ? PenaltyShootoutOutcome.Made : PenaltyShootoutOutcome.Missed;
        }

        /// <summary>
        /// Builds the feed period by period. Periods still pending are skipped, so only periods
        /// that have kicked off appear.
        /// </summary>
        private PlayByPlay GetPlayByPlay()
        {
            var playByPlay = new PlayByPlay();
            // Period ids come from the phase aggregator rather than the log, so a started period
            // with no logged actions still gets an entry with its header plays.
            var activePeriods = phaseAggregator.GetPeriods(FixtureId)
                                               .Where(p => p.State != PeriodState.Pending)
                                               .Select(p => p.Id)
                                               .ToArray();
            var periods = new List<PeriodPlayByPlay>();

            // One counter runs across all periods, so numbering continues: if period 1 holds plays
            // 0 to 11, period 2 starts at 12.
            int sequenceNumber = 0;

            foreach (Phase phase in activePeriods)
            {
                var periodPlayByPlay = new PeriodPlayByPlay();
                string periodNumber = phase.GetPeriodNumberString(Rules);
                periodPlayByPlay.PeriodNumber = periodNumber;
                Action[] actionsForPeriod = ActionLogActions.Where(a => a.Phase == phase).ToArray();
                var plays = new List<PlayBase>();
                // Null when the period's start action is not in the log.
                PhaseStart periodStart = actionsForPeriod.OfType<PhaseStart>().FirstOrDefault();

                // Shootout periods get no header plays. Period "1" opens with the two starting
                // goalkeepers only; every other period opens with a start line and both teams'
                // players on the pitch.
                if (periodNumber != "SO")
                {
                    if (periodNumber != "1")
                    {
                        // This branch reads periodStart without a null check, so it requires the
                        // period's PhaseStart in the log; the goalie branch returns null instead.
                        plays.Add(GetPeriodStartPlay(periodStart));
                        Play[] phaseStarters = GetPhaseStartersPlays(periodStart);
                        plays.AddRange(phaseStarters);
                    }
                    else
                    {
                        Play[] goalies = GetTeamStarterGoalies(periodStart);
                        if (goalies != null)
                        {
                            plays.AddRange(goalies);
                        }
                    }
                }

                foreach (Action gameAction in actionsForPeriod)
                {
                    // Translate returns null or an empty array for actions that are not shown, and
                    // both are skipped.
                    PlayBase[] actionsPlays = Translate(gameAction);
                    if (actionsPlays != null && actionsPlays.Length > 0)
                    {
                        plays.AddRange(actionsPlays);
                    }
                }

                // Only items of type Play are numbered; any other PlayBase item in the list is
                // left unnumbered and does not advance the counter.
                plays.ForEach(a =>
                {
                    if (a is Play p)
                    {
                        p.SequenceNumber = sequenceNumber++;
                    }
                });

                periodPlayByPlay.Plays = plays.ToArray();
                periods.Add(periodPlayByPlay);
            }

            // Runs after numbering, so the closing score line appended here carries no sequence
            // number.
            SetCurrentScore(periods);

            playByPlay.PeriodsPlayByPlays = periods.ToArray();

            return playByPlay;
        }

        /// <summary>
        /// Appends the current whole-game score as the last item of the last period. With no
        /// started periods nothing is added.
        /// </summary>
        private void SetCurrentScore(IReadOnlyCollection<PeriodPlayByPlay> periodPlayByPlays)
        {
            var lastPeriod = periodPlayByPlays.LastOrDefault();
            if (lastPeriod == null)
            {
                return;
            }

            PlayBase[] currentPeriodPlays =
                lastPeriod.Plays.Append(GetCurrentScoreMessage(
                        ScoreInGame.TeamOneStats,
                        ScoreInGame.TeamTwoStats))
                    .ToArray();

            periodPlayByPlays.Last().Plays = currentPeriodPlays;
        }

        /// <summary>
        /// Snapshot of the pitch right after the period start. Team two's line comes first, then
        /// team one's, both stamped with the start clock.
        /// </summary>
        private Play[] GetPhaseStartersPlays(PhaseStart phaseStartAction)
        {
            PlayersOnPitch playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, phaseStartAction.Id);
            Play teamTwoPlayersOnPitch = GetPhaseStartersPlay(playersOnPitch.TeamTwoPlayers, TeamId.TeamTwo);
            Play teamOnePlayersOnPitch = GetPhaseStartersPlay(playersOnPitch.TeamOnePlayers, TeamId.TeamOne);
            teamTwoPlayersOnPitch.Clock = phaseStartAction.Time.ToXmlClockFormat();
            teamOnePlayersOnPitch.Clock = phaseStartAction.Time.ToXmlClockFormat();

            return new[] { teamTwoPlayersOnPitch, teamOnePlayersOnPitch }.ToArray();
        }

        /// <summary>
        /// Squad lookups that fail are dropped. Aggregate seeds with an empty string and puts ', '
        /// before every entry, so players 1 and 9 give 'FOR ABC: , #1 A, #9 B.' where A and B are
        /// the formatted names.
        /// </summary>
        private Play GetPhaseStartersPlay(int[] teamPlayers, TeamId teamId)
        {
            Team team = GetTeam(teamId);
            string teamCode = GetXmlTeamId(team);
            var play = new Play
            {
                ActionType = ActionType.PeriodStartersDeclaration,
                Team = teamCode,
                HomeAway = TranslateHomeAway(team.TeamAdvantage)
            };
            string startingPlayers = teamPlayers
                                     .Select(playerId => GetPlayer(teamId, playerId))
                                     .Where(player => player != null)
                                     .ToArray()
                                     .Aggregate("", (prev, player) => prev + ", " + FormatStartedPlayer(player));
            play.Text = $"FOR {teamCode}: {startingPlayers}.";
            return play;
        }

        /// <summary>
        /// Shirt number after '#', then the name formatted by FullNameStartingSurnameWithSeparator,
        /// e.g. '#10 ' followed by that name.
        /// </summary>
        private string FormatStartedPlayer(Player player)
        {
            return $"#{player.Number} {player.FullNameStartingSurnameWithSeparator()}";
        }

        /// <summary>
        /// Label by phase type: regular periods use number and suffix, extra time uses 'OT' for the
        /// first and 'OT2' onward, shootout uses 'SO'. Any other type leaves the label empty.
        /// Regular period 2 gives 'Start of 2nd period [&lt;clock&gt;].'
        /// </summary>
        private Play GetPeriodStartPlay(PhaseStart phaseStart)
        {
            string period = "";

            int number = phaseStart.Phase.Number;
            if (phaseStart.Phase.Type == PhaseType.Regular)
            {
                period = $"{number}{GetNumberPlacementString(number)}";
            }

            if (phaseStart.Phase.Type == PhaseType.ExtraTime)
            {
                period = number == 1 ? "OT" : $"OT{number}";
            }

            if (phaseStart.Phase.Type == PhaseType.Shootout)
            {
                period = "SO";
            }

            return new Play
            {
                Clock = phaseStart.Time.ToXmlClockFormat(),
                ActionType = ActionType.PeriodStart,
                Text = $"Start of {period} period [{phaseStart.Time.ToXmlClockFormat()}]."
            };
        }

        /// <summary>
        /// 1, 2 and 3 get st, nd and rd; every other number gets th, e.g. 4th.
        /// </summary>
        private string GetNumberPlacementString(int number)
        {
            switch (number)
            {
                case 1: return "st";
                case 2: return "nd";
                case 3: return "rd";
                default: return "th";
            }
        }

        /// <summary>
        /// Null when the period has no PhaseStart. Otherwise team one's keeper comes first and team
        /// two's second, the reverse of the starters order in later periods, both stamped with the
        /// start clock.
        /// </summary>
        private Play[] GetTeamStarterGoalies(PhaseStart phaseStartAction)
        {
            if (phaseStartAction == null)
            {
                return null;
            }
            PlayersOnPitch playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, phaseStartAction.Id);
            Play goalieTeamTwo = GetGoalieStarterPlay(playersOnPitch.TeamTwoGoalkeeper, TeamId.TeamTwo);
            Play goalieTeamOne = GetGoalieStarterPlay(playersOnPitch.TeamOneGoalkeeper, TeamId.TeamOne);
            goalieTeamTwo.Clock = phaseStartAction.Time.ToXmlClockFormat();
            goalieTeamOne.Clock = phaseStartAction.Time.ToXmlClockFormat();

            return new[] { goalieTeamOne, goalieTeamTwo }.ToArray();
        }

        /// <summary>
        /// The play is emitted even when no keeper is on the pitch or the id is not in the squad;
        /// only its Text then stays unset.
        /// </summary>
        private Play GetGoalieStarterPlay(int? playerId, TeamId teamId)
        {
            Team team = GetTeam(teamId);
            var play = new Play
            {
                ActionType = ActionType.GoalieDeclaration,
                HomeAway = TranslateHomeAway(team.TeamAdvantage),
                Team = GetXmlTeamId(team)
            };
            Player player = GetPlayer(teamId, playerId);
            if (player != null)
            {
                play.Text = player.FullNameStartingSurnameWithSeparator() + " at goalie for " + team.Name;
            }

            return play;
        }


        /// <summary>
        /// Dispatches one logged action to zero or more feed items. Null means the action is not
        /// shown. Only plain yellow and red bookings appear; second yellows and sin bins are left
        /// out of the feed, although GetCards lists them.
        /// </summary>
        private PlayBase[] Translate(Action action)
        {
            switch (action)
            {
                // Each case narrows to one concrete overload. Bookings whose guard fails match no
                // later case and fall to default, returning null.
                case FreeKick action1:
                    // A free kick whose reason is neither foul nor offside translates to null,
                    // which WrapPlayToArray passes on as null.
                    return WrapPlayToArray(Translate(action1));
                case Goal action1:
                    // Goals and penalties already return arrays, because each can yield several
                    // items.
                    return Translate(action1);
                case Corner action1:
                    return WrapPlayToArray(Translate(action1));
                case Shot action1:
                    return WrapPlayToArray(Translate(action1));
                case Substitution action1:
                    return WrapPlayToArray(Translate(action1));
                case Booking action1 when action1.CardType.In(
                    QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Yellow,
                    QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Red):
                    return WrapPlayToArray(Translate(action1));

                case Penalty action1: return Translate(action1);
                case PenaltyShootoutKick action1:
                    return WrapPlayToArray(Translate(action1));
                case PhaseEnd action1:
                    return WrapPlayToArray(Translate(action1));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns one item into a one-element array and keeps null as null, so the caller's null
        /// check covers both.
        /// </summary>
        private PlayBase[] WrapPlayToArray(PlayBase @base)
        {
            if (@base == null)
            {
                return null;
            }
            return new[] { @base };
        }

        /// <summary>
        /// Ends carry no team or side; the text repeats the time in play-by-play text format.
        /// </summary>
        private PlayBase Translate(PhaseEnd end)
        {
            return new Play
            {
                Clock = end.Time.ToXmlClockFormat(),
                ActionType = ActionType.PeriodEnd,
                Text = "End of period " + end.Time.ToXmlPbPTextFormat() + "."
            };
        }

        /// <summary>
        /// Credited to the team taking the corner, with its code, side and the time repeated in the
        /// text.
        /// </summary>
        private PlayBase Translate(Corner corner)
        {
            string teamCode = GetXmlTeamId(GetTeam(corner.TeamId));
            return new Play
            {
                Clock = corner.Time.ToXmlClockFormat(),
                ActionType = ActionType.Corner,
                Text = "Corner kick " + corner.Time.ToXmlPbPTextFormat() + ".",
                HomeAway = GetTeamHomeAway(corner.TeamId),
                Team = teamCode
            };
        }

        /// <summary>
        /// An unknown id on either side is written as 'unknown player' so the sentence keeps its
        /// shape: 'ABC substitution: IN for OUT.'
        /// </summary>
        private PlayBase Translate(Substitution substitution)
        {
            string teamCode = GetXmlTeamId(GetTeam(substitution.TeamId));
            string playerOutText = GetPlayer(substitution.TeamId, substitution.OutPlayerId)?.FullNameStartingSurnameWithSeparator() ?? "unknown player";
            string playerInText = GetPlayer(substitution.TeamId, substitution.InPlayerId)?.FullNameStartingSurnameWithSeparator() ?? "unknown player";
            string text = $"{teamCode} substitution: {playerInText} for {playerOutText}.";
            return new Play
            {
                Clock = substitution.Time.ToXmlClockFormat(),
                ActionType = ActionType.Substitution,
                Text = text,
                HomeAway = GetTeamHomeAway(substitution.TeamId),
                Team = teamCode
            };
        }

        /// <summary>
        /// The dispatch only sends Yellow and Red here, so every non-yellow card is labelled Red. A
        /// booking without a matching squad player, such as one on a staff member, reads 'TEAM',
        /// e.g. 'Yellow card on ABC TEAM.'
        /// </summary>
        private PlayBase Translate(Booking card)
        {
            string teamCode = GetXmlTeamId(GetTeam(card.TeamId));
            Player player = GetPlayer(card.TeamId, card.TeamMemberId);
            bool isYellow = card.CardType == QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Yellow;
            string playerText = player == null ? "TEAM" : player.FullNameStartingSurnameWithSeparator() ?? "";
            string cardType = isYellow ? "Yellow" : "Red";
            string text = $"{cardType} card on {teamCode} {playerText}.";
            return new Play
            {
                Clock = card.Time.ToXmlClockFormat(),
                ActionType = isYellow ? ActionType.YellowCard : ActionType.RedCard,
                Text = text,
                HomeAway = GetTeamHomeAway(card.TeamId),
                Team = teamCode
            };
        }

        /// <summary>
        /// Produces up to three items in this order: a foul line for the defending side when a foul
        /// was committed, the penalty line, and a score line when the penalty results in a goal.
        /// </summary>
        private PlayBase[] Translate(Penalty penalty)
        {
            string teamCode = GetXmlTeamId(GetTeam(penalty.PenaltyAwardedTeam));
            Player player = GetPlayer(penalty.PenaltyAwardedTeam, penalty.PenaltyTakerId);
            string penaltyOutcome;
            string playerText;
            string text;
            // A null outcome only reports the award. A goal reports GOAL. Every other outcome is a
            // miss, which names the defending keeper found after the kick only when WasSaved is
            // set and the keeper is in the squad.
            if (penalty.Outcome == null)
            {
                penaltyOutcome = "PENALTY KICK AWARDED";
            }
            else if (penalty.ResultsInGoal)
            {
                penaltyOutcome = "PENALTY KICK GOAL";
            }
            else
            {
                PlayersOnPitch checkPointAfterPenalty = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, penalty.Id);
                TeamId defendingTeamId = penalty.PenaltyAwardedTeam.Opponent();
                // The defending team is the opponent of the awarded team, so its keeper is picked
                // from the matching side of the snapshot.
                int? goalkeeperId = defendingTeamId == TeamId.TeamOne ? checkPointAfterPenalty.TeamOneGoalkeeper : checkPointAfterPenalty.TeamTwoGoalkeeper;
                Player goalKeeper = GetPlayer(defendingTeamId, goalkeeperId);
                penaltyOutcome = "PENALTY KICK MISS";
                if (goalKeeper != null && penalty.WasSaved)
                {
                    penaltyOutcome += $", saved by {goalKeeper.FullNameStartingSurnameWithSeparator()}";
                }
            }

            // The taker uses FullName, unlike most feed lines. An unknown taker reads 'by TEAM',
            // giving e.g. 'ABC by TEAM PENALTY KICK MISS.'
            playerText = player != null ? player.FullName() : "by TEAM";

            text = $"{teamCode} {playerText} {penaltyOutcome}.";
            var resultPlay = new Play
            {
                Clock = penalty.Time.ToXmlClockFormat(),
                HomeAway = GetTeamHomeAway(penalty.PenaltyAwardedTeam),
                ActionType = ActionType.Penalty,
                Team = teamCode,
                Text = text,
            };

            var plays = new List<PlayBase>();
            // The foul line is charged to the opponent, with the side opposite to the penalty
            // line. Text is set only when a committer id exists; if that id is not in the squad,
            // the opposing team name is used. Without a committer id the text stays unset.
            if (penalty.FoulCommitted)
            {
                var opponentTeam = GetTeam(penalty.PenaltyAwardedTeam.Opponent());
                var foulPlay = new Play()
                {
                    Team = GetXmlTeamId(opponentTeam),
                    ActionType = ActionType.Foul,
                    HomeAway = resultPlay.HomeAway.Opponent()
                };
                if (penalty.FoulCommitterId != null)
                {
                    Player foulCommitter = GetPlayer(penalty.PenaltyAwardedTeam.Opponent(), penalty.FoulCommitterId.Value);
                    foulPlay.Text = foulCommitter != null
                        ? $"Foul on {foulCommitter.FullNameStartingSurnameWithSeparator()}"
                        : $"Foul on {opponentTeam.Name}.";
                }

                plays.Add(foulPlay);
            }

            plays.Add(resultPlay);

            if (penalty.ResultsInGoal)
            {
                // The score is taken after the penalty action and mapped to home and visitor by
                // GetCurrentScoreMessage.
                var beforePenaltyScore = scoreCalculator.GetInGameScoreAfterAction(FixtureId, penalty.Id);
                plays.Add(GetCurrentScoreMessage(
                    beforePenaltyScore.TeamOneStats,
                    beforePenaltyScore.TeamTwoStats));
            }

            return plays.ToArray();
        }

        /// <summary>
        /// Text is assembled from optional parts, e.g. 'Shot by ABC' + ' Name' + ', top left' + ',
        /// saved by Keeper' + '.'. Each part is omitted when its source is null or the player is
        /// unknown.
        /// </summary>
        private PlayBase Translate(Shot shot)
        {
            string teamCode = GetXmlTeamId(GetTeam(shot.TeamId));
            var xmlShot = new Play
            {
                Clock = shot.Time.ToXmlClockFormat(),
                ActionType = ActionType.Shot,
                HomeAway = GetTeamHomeAway(shot.TeamId),
                Team = teamCode
            };

            Player player = GetPlayer(shot.TeamId, shot.PlayerId);
            string teamNamePrefix = "Shot by " + teamCode;
            string playerText = player != null ? " " + player.FullNameStartingSurnameWithSeparator() : "";
            string outcomeZoneText = GetShotShotOutcomeZoneText(shot.OutcomeZone);
            string addOutcome = outcomeZoneText != null ? $", {outcomeZoneText}" : "";
            string savedText = GetShotSaveText(shot);
            string addSaved = savedText != null ? $", {savedText}" : "";

            xmlShot.Text = $"{teamNamePrefix}{playerText}{addOutcome}{addSaved}";
            AddDotOnText(xmlShot);

            return xmlShot;
        }

        /// <summary>
        /// A null zone gives null so no zone text is added. Each listed zone has fixed text, with
        /// GoalNetTopCenter written as 'top'. An unlisted value throws.
        /// </summary>
        private string GetShotShotOutcomeZoneText(ShotOutcomeZone? shotOutcomeZone)
        {
            if (shotOutcomeZone == null)
            {
                return null;
            }

            switch (shotOutcomeZone)
            {
                case ShotOutcomeZone.GoalNetBottomCenter: return "bottom center";
                case ShotOutcomeZone.GoalNetBottomLeft: return "bottom left";
                case ShotOutcomeZone.GoalNetBottomRight: return "bottom right";
                case ShotOutcomeZone.GoalNetTopCenter: return "top";
                case ShotOutcomeZone.GoalNetTopLeft: return "top left";
                case ShotOutcomeZone.GoalNetTopRight: return "top right";
                case ShotOutcomeZone.OutLeft: return "out left";
                case ShotOutcomeZone.OutLeftTop: return "out top left";
                case ShotOutcomeZone.OutRight: return "out right";
                case ShotOutcomeZone.OutRightTop: return "out top right";
                case ShotOutcomeZone.OutTop: return "out top";
                case ShotOutcomeZone.WoodworkLeft: return "left woodwork";
                case ShotOutcomeZone.WoodworkTop: return "top woodwork";
                case ShotOutcomeZone.WoodworkRight: return "right woodwork";

                default:
                    throw new ArgumentOutOfRangeException(nameof(shotOutcomeZone), shotOutcomeZone, null);
            }
        }

        /// <summary>
        /// Saved shots report a team save, or the opponent's active keeper at this shot with a
        /// generic fallback when the keeper is unknown. Unsaved shots add 'blocked' only for a
        /// Blocked outcome; everything else adds nothing.
        /// </summary>
        private string GetShotSaveText(Shot shot)
        {
            switch (shot.WasSaved)
            {
                case true:
                    {
                        if (shot.IsTeamSave)
                        {
                            return "Team save";
                        }
                        else
                        {
                            var oponentTeamId = shot.TeamId.Opponent();
                            int? goalKeeperId = playersOnPitchAggregator.GetActiveGoalKeeper(FixtureId, oponentTeamId, shot.Id);
                            Player goalKeeper = GetPlayer(oponentTeamId, goalKeeperId);
                            if (goalKeeper == null)
                            {
                                return "saved by goal keeper";
                            }
                            return "saved by " + goalKeeper.FullNameStartingSurnameWithSeparator();
                        }
                    }
                case false when shot.Outcome == ShotOutcome.Blocked:
                    return "blocked";
                default: return null;
            }
        }

        /// <summary>
        /// TeamId is the team awarded the free kick, so the foul or offside is recorded against its
        /// opponent, using that team's code, side and name. Other reasons return null and stay out
        /// of the feed.
        /// </summary>
        private PlayBase Translate(FreeKick freeKick)
        {
            switch (freeKick.Reason)
            {
                case FreeKickReason.Foul:
                    {
                        var team = GetTeam(freeKick.TeamId.Opponent());
                        var play = new Play
                        {
                            Team = GetXmlTeamId(team),
                            ActionType = ActionType.Foul,
                            HomeAway = TranslateHomeAway(team.TeamAdvantage),
                            Clock = freeKick.Time.ToXmlClockFormat()
                        };
                        // The fouling player is looked up in the opponent's squad; an unknown or
                        // missing id falls back to the opponent's team name.
                        Player player = GetPlayer(freeKick.TeamId.Opponent(), freeKick.FoulCommittedPlayer);
                        play.Text = player != null
                            ? $"Foul on {player.FullNameStartingSurnameWithSeparator()}."
                            : $"Foul on {team.Name}.";
                        return play;
                    }

                case FreeKickReason.Offside:
                    {
                        var team = GetTeam(freeKick.TeamId.Opponent());
                        return new Play
                        {
                            ActionType = ActionType.Offside,
                            Team = GetXmlTeamId(team),
                            HomeAway = TranslateHomeAway(team.TeamAdvantage),
                            Clock = freeKick.Time.ToXmlClockFormat(),
                            Text = $"Offside against {team.Name}."
                        };
                    }
            }

            return null;
        }

        /// <summary>
        /// The score after this goal is mapped to home and visitor and placed both on the goal line
        /// and on a separate score line that follows it.
        /// </summary>
        private PlayBase[] Translate(Goal goal)
        {
            var result = new List<PlayBase>();
            Stats score = scoreCalculator.GetInGameScoreAfterAction(FixtureId, goal.Id);
            CurrentPlayScore currentScore = GetCurrentScoreMessage(score.TeamOneStats, score.TeamTwoStats);
            string teamCode = GetXmlTeamId(GetTeam(goal.PointForTeam()));
            var xmlGoal = new Play
            {
                HomeTeamScore = currentScore.HomeTeamScore,
                VisitorTeamScore = currentScore.VisitorTeamScore,
                Clock = goal.Time.ToXmlClockFormat(),
                ActionType = ActionType.Goal,
                HomeAway = GetTeamHomeAway(goal.PointForTeam()),
                Team = teamCode,
                Text = $"GOAL by {teamCode}"
            };

            Player player = GetPlayer(goal.Scorer?.TeamId, goal.Scorer?.PlayerId);
            if (player != null)
            {
                xmlGoal.Text += " " + player.FullNameStartingSurnameWithSeparator();
            }
            else
            {
                xmlGoal.Text += " TEAM";
            }

            // A second assist is only looked at when a first assist is found, e.g. 'GOAL by ABC
            // Name Assist by A and B.'
            player = GetPlayer(goal.Assist?.TeamId, goal.Assist?.PlayerId);
            if (player != null)
            {
                xmlGoal.Text += " Assist by " + player.FullNameStartingSurnameWithSeparator();
                Player secondAssist = GetPlayer(goal.SecondAssist?.TeamId, goal.SecondAssist?.PlayerId);
                if (secondAssist != null)
                {
                    xmlGoal.Text += " and " + secondAssist.FullNameStartingSurnameWithSeparator();
                }
            }

            AddDotOnText(xmlGoal);

            result.Add(xmlGoal);
            result.Add(currentScore);

            return result.ToArray();
        }

        /// <summary>
        /// Appends a full stop; callers build the text first and call this last.
        /// </summary>
        private void AddDotOnText(Play play)
        {
            play.Text += ".";
        }

        /// <summary>
        /// The keeper named is the opponent's keeper just before the kick. Any outcome other than
        /// Goal, including none, reads MISSED, e.g. 'Shootout attempt by ABC Name MISSED [Keeper].'
        /// </summary>
        private PlayBase Translate(PenaltyShootoutKick psoKick)
        {
            Team team = GetTeam(psoKick.Team);
            PlayersOnPitch playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchBeforeAction(FixtureId, psoKick.Id);
            int? goalkeeperId = psoKick.Team.Opponent() == TeamId.TeamOne ? playersOnPitch.TeamOneGoalkeeper : playersOnPitch.TeamTwoGoalkeeper;
            Player goalKeeper = GetPlayer(psoKick.Team.Opponent(), goalkeeperId);
            Player player = GetPlayer(psoKick.Team, psoKick.PlayerId);

            string teamCode = GetXmlTeamId(team);
            var play = new Play
            {
                ActionType = ActionType.PenaltyShootout,
                Team = teamCode,
                HomeAway = TranslateHomeAway(team.TeamAdvantage)
            };

            string text = $"Shootout attempt by {teamCode}";
            if (player != null)
            {
                text += " " + player.FullNameStartingSurnameWithSeparator();
            }

            text += psoKick.Outcome == PenaltyOutcome.Goal ? " MADE" : " MISSED";

            if (goalKeeper != null)
            {
                text += $" [{goalKeeper.FullNameStartingSurnameWithSeparator()}]";
            }

            play.Text = text;
            AddDotOnText(play);
            return play;
        }

        /// <summary>
        /// Maps team one and team two scores to home and visitor. If team one is away, scores (2,
        /// 1) become home 1 and visitor 2.
        /// </summary>
        private CurrentPlayScore GetCurrentScoreMessage(int teamOneScore, int teamTwoScore)
        {
            bool teamOneIsHome = GetTeamHomeAway(TeamId.TeamOne) == HomeAway.Home;
            return new CurrentPlayScore
            {
                HomeTeamScore = teamOneIsHome ? teamOneScore : teamTwoScore,
                VisitorTeamScore = teamOneIsHome ? teamTwoScore : teamOneScore
            };
        }

        /// <summary>
        /// The current period number comes from the phase aggregator and the clock from the cached
        /// CurrentGameTime.
        /// </summary>
        private Status GetStatus()
        {
            var status = new Status();
            var lastPhase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;
            status.CurrentPeriod = lastPhase.GetPeriodNumber(Rules);
            status.GameClock = CurrentGameTime.ToXmlClockFormat();
            return status;
        }

        /// <summary>
        /// Title comes from the official type, so an unlisted type throws.
        /// </summary>
        private static Official TranslateOfficial(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Official eventOfficial)
        {
            return new Official
            {
                Title = TranslateOfficialType(eventOfficial.Type),
                Name = eventOfficial.FullName()
            };
        }


        /// <summary>
        /// Builds one player entry per squad member, then a synthetic TEAM entry, then applies
        /// shutouts to entries with goalie stats. Competition and conference records are updated
        /// with this game's result before formatting.
        /// </summary>
        private Model.Team GetTeamXmlModel(TeamId teamId)
        {
            Team team = GetTeam(teamId);
            Player[] gamePlayers = GetGamePlayers(teamId);
            TeamBoxStats teamStats = BoxStats.GetTeamBoxStats(teamId);
            var xmlPlayers = new List<Model.Player>();
            int[] teamGoalKeepersIds = TeamsGoalKeepers.GetTeamValue(teamId).ToArray();
            var teamPlayersIdsPlayedInPenaltyShootout = PlayersPlayedInPenaltyShootout.GetTeamValue(teamId);
            xmlPlayers.AddRange(gamePlayers.Select(p => GetPlayer(p, teamId, teamStats, teamGoalKeepersIds, teamPlayersIdsPlayedInPenaltyShootout)));
            // The TEAM entry does not set GoalieStats, so SetGkShutOuts does not count it as a
            // keeper.
            xmlPlayers.Add(GetTeamPlayerElement(teamId, teamStats, team));

            SetGkShutOuts(teamId, xmlPlayers);

            TeamRecord competitionRecord = GetUpdatedTeamCompetitionRecord(teamId, team);
            TeamRecord conferenceRecord = GetUpdatedTeamConferenceRecord(teamId, team);

            var xmlTeam = new Model.Team
            {
                HomeAway = TranslateHomeAway(team.TeamAdvantage),
                TeamCode = GetXmlTeamCode(team.ExternalId),
                TeamId = GetXmlTeamId(team),
                Name = team.Name,
                Record = FormatRecord(competitionRecord, conferenceRecord),
                Players = xmlPlayers.ToArray(),
                LineScore = GetTeamLineScore(teamId),
                Totals = GetTeamTotals(teamId, teamStats, teamGoalKeepersIds)
            };

            return xmlTeam;
        }

        /// <summary>
        /// The value is 1 only when the opponent has scored 0. With one keeper entry it is written
        /// to Shutout; with two or more, every keeper gets it in CombinedShutout instead, e.g. two
        /// keepers in a 0-0 get CombinedShutout 1 each.
        /// </summary>
        private void SetGkShutOuts(TeamId teamId, List<Model.Player> players)
        {
            int gkLosses = ScoreInGame.GetTeamStats(teamId.Opponent());
            Model.Player[] gks = players.Where(p => p.GoalieStats != null).ToArray();
            bool isCombinedStats = gks.Length > 1;
            int shutOutValue = gkLosses == 0 ? 1 : 0;
            if (isCombinedStats)
            {
                gks.ForEach(gk => gk.GoalieStats.CombinedShutout = shutOutValue);
            }
            else
            {
                gks.ForEach(gk => gk.GoalieStats.Shutout = shutOutValue);
            }
        }

        /// <summary>
        /// Period values are comma-joined, e.g. scores 1, 0 and 2 give Line '1,0,2' and Score 3. An
        /// appended shootout entry adds one more element with default values.
        /// </summary>
        private LineScore GetTeamLineScore(TeamId teamId)
        {
            PeriodStatistics[] stats = GetPeriodStatistics(teamId);
            var lineScore = new LineScore
            {
                PeriodsCount = stats.Length,
                Line = string.Join(",", stats.Select(s => s.Score)),
                ShotLine = string.Join(",", stats.Select(s => s.Shots)),
                Score = stats.Sum(s => s.Score),
                Shots = stats.Sum(s => s.Shots),
                PeriodStatistics = stats
            };
            return lineScore;
        }

        /// <summary>
        /// Total minutes sum every player row in the team's box stats.
        /// </summary>
        private Totals GetTeamTotals(TeamId teamId, TeamBoxStats teamStats, int[] goaliesIds)
        {
            var totals = new Totals
            {
                ShotsSummary = TranslateShotsSummary(teamStats),
                PenaltiesSummary = TranslatePenaltiesSummary(teamStats),
                GoalsSummary = TranslateGoalsSummary(teamStats, teamId),
                Goalie = TranslateGoalieSummary(teamId, teamStats, goaliesIds),
                Misc = new Misc
                {
                    TotalMinutesPlayed = teamStats.PlayersStats.Sum(p => p.PlayingMinutes)
                }
            };
            return totals;
        }

        /// <summary>
        /// Score per period counts scored goals plus own goals for this team. With a shootout, one
        /// extra entry carrying only its period number is appended, so line strings grow by one
        /// element.
        /// </summary>
        private PeriodStatistics[] GetPeriodStatistics(TeamId teamId)
        {
            var info = BoxStatsByPeriod
                .Select(
                    boxStatsByPeriod => new
                    {
                        boxStatsByPeriod,
                        boxStats = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId)
                    })
                .Select(a =>
                {
                    return new PeriodStatistics
                    {
                        PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
                        Score = a.boxStats.ScoredGoals + a.boxStats.OwnGoalsFor,
                        Shots = a.boxStats.TotalShots,
                        Saves = a.boxStats.TotalSavedShots,
                        Fouls = a.boxStats.FoulsCommitted,
                        Corners = a.boxStats.Corners,
                        Offsides = a.boxStats.Offsides
                    };
                })
                .ToList();


            if (phaseAggregator.HasPenaltyShootout(FixtureId))
            {
                info.Add(new PeriodStatistics
                {
                    PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules)
                });
            }

            return info.ToArray();
        }

        /// <summary>
        /// Ids without a stats row are skipped, so the result can be shorter than goaliesIds.
        /// </summary>
        private static PlayerStats[] GetGoalKeepers(TeamBoxStats teamStats, IEnumerable<int> goaliesIds)
        {
            return goaliesIds.Select(id => teamStats.PlayersStats.FirstOrDefault(p => p.PlayerId == id))
                             .Where(keeper => keeper != null).ToArray();
        }

        /// <summary>
        /// Successful goals for this team after which the score is level, e.g. a goal making it 1-1
        /// counts while one making it 2-1 does not. The score is queried once per goal on every
        /// call.
        /// </summary>
        private ScoringAction[] GetTyingGoals(TeamId teamId)
        {
            ScoringAction[] goals = PlayByPlayActions.OfType<ScoringAction>().Where(s => s.IsSuccessful)
                                                    .Where(s => s.PointForTeam() == teamId)
                                                    .Select(s => new
                                                    {
                                                        gameScore = scoreCalculator.GetInGameScoreAfterAction(FixtureId, s.Id),
                                                        scoringAction = s
                                                    })
                                                    .Where(s => s.gameScore.TeamOneStats == s.gameScore.TeamTwoStats)
                                                    .Select(s => s.scoringAction)
                                                    .ToArray();
            return goals;
        }

        /// <summary>
        /// Saves per period are summed over all listed keepers of the team, with an empty shootout
        /// entry appended when the fixture has a shootout.
        /// </summary>
        private SavesByPeriod[] GetTeamGoaliesSavesByPeriod(TeamId teamId, int[] goaliesIds)
        {
            var info = BoxStatsByPeriod
                .Select(
                    boxStatsByPeriod => new
                    {
                        boxStatsByPeriod,
                        saves = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId)
                                                .PlayersStats.Where(p => p.PlayerId.In(goaliesIds))
                                                .Sum(p => p.Saves)
                    })
                .Select(a =>
                {
                    return new SavesByPeriod
                    {
                        PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
                        Saves = a.saves
                    };
                })
                .ToList();

            if (phaseAggregator.HasPenaltyShootout(FixtureId))
            {
                info.Add(new SavesByPeriod
                {
                    PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules)
                });
            }

            return info.ToArray();
        }

        /// <summary>
        /// Minutes add up goalkeeper time for the listed keepers only. Goals allowed, saves and
        /// shots faced sum the keeper rows found.
        /// </summary>
        private GoalieSummary TranslateGoalieSummary(TeamId teamId, TeamBoxStats teamStats, int[] goaliesIds)
        {
            PlayerStats[] goalKeepers = GetGoalKeepers(teamStats, goaliesIds);
            int teamGoalAgainst = goalKeepers.Sum(g => g.GoalsAgainst);
            SavesByPeriod[] goalKeepersSavesByPeriod = GetTeamGoaliesSavesByPeriod(teamId, goaliesIds);

            var currentPhase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;
            TimeSpan timeGoalKeepersOnPitch = playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, CurrentGameTime, currentPhase, teamId)
                                                                .Where(t => t.Key.In(goaliesIds))
                                                                .Aggregate(TimeSpan.Zero,
                                                                    (span, time) => span.Add(time.Value.GetTotalTimeAsGoalkeeper().GameClock));

            // With no goals against, Shootouts is 1, and CombinedShutouts is the keeper count when
            // more than one keeper played, e.g. two keepers conceding none give 1 and 2; one
            // keeper gives 1 and 0.
            bool hasAllowedGoalsToAgainstTeam = teamGoalAgainst == 0;
            bool hasCombinedShutOut = teamGoalAgainst == 0 && goalKeepers.Length > 1;

            var goalKeeperSummary = new GoalieSummary
            {
                MinutesAtGoalie = timeGoalKeepersOnPitch.ToXmlClockFormat(),
                GoalsAllowed = goalKeepers.Sum(g => g.GoalsAgainst),
                Saves = goalKeepers.Sum(g => g.Saves),
                ShotsFaced = goalKeepers.Sum(g => g.ShotsFaced),
                SavesByPeriod = string.Join(",", goalKeepersSavesByPeriod.Select(s => s.Saves)),
                Shootouts = hasAllowedGoalsToAgainstTeam ? 1 : 0,
                CombinedShutouts = hasAllowedGoalsToAgainstTeam && hasCombinedShutOut ? goalKeepers.Length : 0,
                SavesByPeriods = goalKeepersSavesByPeriod
            };

            return goalKeeperSummary;
        }

        /// <summary>
        /// Goals include own goals credited to this team; the remaining fields come straight from
        /// the box stats.
        /// </summary>
        private ShotsSummary TranslateShotsSummary(TeamBoxStats teamStats)
        {
            var summary = new ShotsSummary
            {
                Goals = teamStats.ScoredGoals + teamStats.OwnGoalsFor,
                Assists = teamStats.Assists,
                TotalShots = teamStats.TotalShots,
                ShotsOnGoal = teamStats.ShotOnGoal,
                PenaltyShotGoals = teamStats.PenaltyGoals,
                PenaltyShotsAttempted = teamStats.PenaltyKicks
            };
            return summary;
        }

        /// <summary>
        /// GameWinningGoals and FirstGoals are 0 or 1. HatTricks counts players with three or more
        /// scored goals, so two such players give 2.
        /// </summary>
        private GoalsSummary TranslateGoalsSummary(TeamBoxStats teamsStats, TeamId teamId)
        {
            var summary = new GoalsSummary
            {
                GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId ? 1 : 0,
                UnassistedGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Assist == null && s.SecondAssist == null),
                FirstGoals = FirstScoringAction?.PointForTeam() == teamId ? 1 : 0,
                OvertimeGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Phase.Type == PhaseType.ExtraTime),
                ShootoutGoals = PenaltyShootoutKicks.Count(p => p.Team == teamId && p.Outcome == PenaltyOutcome.Goal),
                GameTyingGoals = GetTyingGoals(teamId).Length,
                HatTricks = teamsStats.PlayersStats.Count(playersStat => playersStat.ScoredGoals >= 3)
            };
            return summary;
        }

        /// <summary>
        /// Penalties is yellows plus reds, e.g. 2 yellows and 1 red give 3.
        /// </summary>
        private static PenaltiesSummary TranslatePenaltiesSummary(TeamBoxStats teamStats)
        {
            var summary = new PenaltiesSummary
            {
                YellowCards = teamStats.YellowCards,
                RedCards = teamStats.RedCards,
                Fouls = teamStats.FoulsCommitted,
                Penalties = teamStats.YellowCards + teamStats.RedCards
            };
            return summary;
        }

        /// <summary>
        /// Synthetic entry for what no player owns: staff cards, fouls without a named committer
        /// and own goals credited to the team. It always counts as one game played.
        /// </summary>
        private Model.Player GetTeamPlayerElement(TeamId teamId, TeamBoxStats teamBoxStats, Team gameTeam)
        {
            return new Model.Player
            {
                ShirtNumber = "TM",
                Name = "TEAM",
                CheckName = "TEAM",
                GamesPlayed = 1,
                Position = PlayingPosition.None,
                PenaltiesSummary = GetPenaltiesSummaryForTeamPlayerElement(teamId, gameTeam),
                ShotsSummary = GetShotSummaryForTeamPlayerElement(teamBoxStats),
                GoalsSummary = GetGoalSummaryForTeamPlayerElement(teamId),
                Misc = new Misc()
            };
        }

        /// <summary>
        /// Only Red and Yellow are counted for staff; other card types are left out.
        /// </summary>
        private PenaltiesSummary GetPenaltiesSummaryForTeamPlayerElement(TeamId teamId, Team gameTeam)
        {
            int[] staffPersonIds = gameTeam.Staff.Select(s => s.Id).ToArray();
            int redCardsForStaff = CountCardsForStaff(staffPersonIds, teamId, QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Red);
            int yellowCardsForStaff = CountCardsForStaff(staffPersonIds, teamId, QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType.Yellow);

            var summary = new PenaltiesSummary
            {
                Fouls = CountFoulsWithoutTeamMembers(teamId),
                YellowCards = yellowCardsForStaff,
                RedCards = redCardsForStaff,
                Penalties = redCardsForStaff + yellowCardsForStaff
            };
            return summary;
        }

        /// <summary>
        /// Counts bookings in the play-by-play for this team whose member id is one of the staff
        /// ids for the given card type.
        /// </summary>
        private int CountCardsForStaff(int[] staff, TeamId teamId,
            QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType cardType)
        {
            int redCardsEvents = PlayByPlayActions.Count(s =>
                s is Booking booking && booking.TeamId == teamId && booking.CardType == cardType &&
                booking.TeamMemberId != null && booking.TeamMemberId.Value.In(staff));
            return redCardsEvents;
        }

        /// <summary>
        /// Counts fouls against this team with no committer: penalties awarded to the opponent
        /// after a foul, and foul free kicks awarded to the opponent.
        /// </summary>
        private int CountFoulsWithoutTeamMembers(TeamId teamId)
        {
            int penaltyFoulsActionCount = PlayByPlayActions.Count(s =>
                (s is Penalty penalty && penalty.FoulCommitted &&
                 penalty.PenaltyAwardedTeam == teamId.Opponent() && penalty.FoulCommitterId == null) ||
                (s is FreeKick freeKick
                             && freeKick.Reason == FreeKickReason.Foul && freeKick.TeamId == teamId.Opponent() &&
                             freeKick.FoulCommittedPlayer == null));
            return penaltyFoulsActionCount;
        }

        /// <summary>
        /// Only own goals credited to the team count here; shots stay 0.
        /// </summary>
        private static ShotsSummary GetShotSummaryForTeamPlayerElement(TeamBoxStats teamBoxStats)
        {
            return new ShotsSummary
            {
                Goals = teamBoxStats.OwnGoalsFor,
                TotalShots = 0,
                ShotsOnGoal = 0
            };
        }

        /// <summary>
        /// Same counts as the team goals summary, restricted to own goals.
        /// </summary>
        private GoalsSummary GetGoalSummaryForTeamPlayerElement(TeamId teamId)
        {
            var summary = new GoalsSummary
            {
                GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId && WinningScoringAction.IsOwnGoal() ? 1 : 0,
                UnassistedGoals = ScoringActions.Count(s =>
                    s.PointForTeam() == teamId && s.IsOwnGoal() && s.Assist == null && s.SecondAssist == null),
                FirstGoals = FirstScoringAction?.PointForTeam() == teamId && FirstScoringAction.IsOwnGoal() ? 1 : 0,
                OvertimeGoals =
                    ScoringActions.Count(s => s.PointForTeam() == teamId && s.IsOwnGoal() && s.Phase.Type == PhaseType.ExtraTime),
                GameTyingGoals = GetTyingGoals(teamId).Count(g => g.IsOwnGoal())
            };
            return summary;
        }

        /// <summary>
        /// GamesPlayed is 1 if the player started, has playing minutes, is a keeper who played, or
        /// took a shootout kick; an unused substitute with 0 minutes gets 0. A missing stats row
        /// gives zeros.
        /// </summary>
        private Model.Player GetPlayer(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player gamePlayer, TeamId teamId,
            TeamBoxStats teamStats, int[] goaliesIds, int[] playersIdsPlayedInPenaltyShootout)
        {
            PlayerStats playerStats = teamStats.PlayersStats.FirstOrDefault(p => p.PlayerId == gamePlayer.Id);
            bool isGoalKeeper = gamePlayer.Id.In(goaliesIds);
            bool playedInPenaltyShootout = gamePlayer.Id.In(playersIdsPlayedInPenaltyShootout);
            bool hasPlayedInMatch = gamePlayer.IsStarter || playerStats?.PlayingMinutes > 0 || isGoalKeeper || playedInPenaltyShootout;

            var xmlPlayer = new Model.Player
            {
                ShirtNumber = gamePlayer.Number,
                Name = gamePlayer.FullNameStartingSurnameWithSeparator(),
                CheckName = gamePlayer.CheckName(),
                GamesStarted = gamePlayer.IsStarter ? 1 : 0,
                GamesPlayed = hasPlayedInMatch ? 1 : 0,
                Position = gamePlayer.Position.ToAltavanPosition(),
                ShotsSummary = TranslatePlayerShotsSummary(playerStats),
                GoalsSummary = TranslatePlayerGoalsSummary(playerStats, gamePlayer.Id, teamId),
                PenaltiesSummary = TranslatePlayerPenaltiesSummary(playerStats),
                GoalieStats = isGoalKeeper ? TranslatePlayerGoalieStats(gamePlayer, playerStats, teamId) : null,
                Misc = new Misc
                {
                    TotalMinutesPlayed = playerStats?.PlayingMinutes ?? 0
                }
            };
            return xmlPlayer;
        }

        /// <summary>
        /// Minutes come from the play-time calculator for the current period.
        /// UpdateGoalKeeperRecord then sets at most one of Win, Loss or Tie.
        /// </summary>
        private PlayerGoalieStats TranslatePlayerGoalieStats(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player gamePlayer,
            PlayerStats playerStats, TeamId teamId)
        {
            SavesByPeriod[] savesByPeriod = GetPlayerSavesByPeriod(teamId, gamePlayer.Id);
            var currentPhase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;
            KeyValuePair<int,
                PlayerPlayTime>
                goalKeeperPlayTime = playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, CurrentGameTime, currentPhase, teamId)
                                                       .FirstOrDefault(t => t.Key == gamePlayer.Id);
            // A keeper missing from the play-time dictionary yields the default pair, whose Value
            // is null, so minutes fall back to zero.
            TimeSpan goalKeeperMinutesPlayed = goalKeeperPlayTime.Value?.GetTotalTimeAsGoalkeeper().GameClock ?? TimeSpan.Zero;

            var goalieStats = new PlayerGoalieStats
            {
                GamesStarted = gamePlayer.IsStarter ? 1 : 0,
                GoalsAllowed = playerStats?.GoalsAgainst ?? 0,
                Minutes = goalKeeperMinutesPlayed.ToXmlClockFormat(),
                Saves = playerStats?.Saves ?? 0,
                ShotsFaced = playerStats?.ShotsFaced ?? 0,
                SavesByPeriod = string.Join(",", savesByPeriod.Select(s => s.Saves)),
                SavesByPeriods = savesByPeriod,
                GamesPlayedAsGoalie = 1
            };
            UpdateGoalKeeperRecord(goalieStats, gamePlayer.Id, teamId);
            return goalieStats;
        }

        /// <summary>
        /// Saves per period for one player, 0 where no row exists, plus an empty shootout entry
        /// when the fixture has one.
        /// </summary>
        private SavesByPeriod[] GetPlayerSavesByPeriod(TeamId teamId, int playerId)
        {
            var info = BoxStatsByPeriod
                .Select(
                    boxStatsByPeriod => new
                    {
                        boxStatsByPeriod,
                        saves = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId)
                                                .PlayersStats.FirstOrDefault(p => p.PlayerId == playerId)?.Saves ?? 0
                    })
                .Select(a =>
                {
                    return new SavesByPeriod
                    {
                        PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
                        Saves = a.saves
                    };
                })
                .ToList();

            if (phaseAggregator.HasPenaltyShootout(FixtureId))
            {
                info.Add(new SavesByPeriod
                {
                    PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules)
                });
            }

            return info.ToArray();
        }

       /// <summary>
       /// Abandoned games leave the record unset. A level score goes to the tie rule, any other
       /// score to win/loss.
       /// </summary>
       private void UpdateGoalKeeperRecord(PlayerGoalieStats playerGoalieStats, int playerId, TeamId teamId)
        {
            if (phaseAggregator.IsGameAbandoned(FixtureId))
            {
                return;
            }

            if (ScoreInGame.AreStatsEqual())
            {
                UpdateGoalKeeperTieRecord(playerGoalieStats, playerId, teamId);
                return;
            }

            UpdateGoalKeeperWinLossRecord(playerGoalieStats, playerId, teamId);
        }

        /// <summary>
        /// The tie goes to the keeper on the pitch just before the last tying goal, ejections
        /// included, or to the most-played or starting keeper when there was no tying goal. Strings
        /// read win-loss-tie, so a tie is '0-0-1'.
        /// </summary>
        private void UpdateGoalKeeperTieRecord(PlayerGoalieStats playerGoalieStats, int playerId, TeamId teamId)
        {
            var lastTyingGol = TyingGoals.LastOrDefault();
            TeamsValue<int?> teamGoalKeepers = lastTyingGol == null
                ? MostPlayerGoalKeepers
                : playersOnPitchAggregator.GetPlayersOnPitchIncludingEjectionsBeforeAction(FixtureId, lastTyingGol.ScoringAction.Id).TeamsGoalkeepers;
            int? goalKeeperOnPitchForTeam = teamGoalKeepers.GetTeamValue(teamId);
            if (goalKeeperOnPitchForTeam == playerId)
            {
                playerGoalieStats.Tie = "0-0-1";
            }
        }


        /// <summary>
        /// Without a winning goal nothing is set. Only the keeper on the pitch just before it gets
        /// a decision: a win if the goal was for this team, otherwise a loss.
        /// </summary>
        private void UpdateGoalKeeperWinLossRecord(PlayerGoalieStats playerGoalieStats, int playerId, TeamId teamId)
        {
            if (WinningScoringAction == null)
            {
                return;
            }

            int? goalKeeperOnPitchAtTheTimeOfLastGoal = playersOnPitchAggregator.GetPlayersOnPitchBeforeAction(FixtureId, WinningScoringAction.Id)
                                                                                .GetTeamGoalkeeper(teamId);
            if (goalKeeperOnPitchAtTheTimeOfLastGoal != playerId)
            {
                return;
            }

            if (WinningScoringAction.PointForTeam() == teamId)
            {
                playerGoalieStats.Win = "1-0-0";
            }
            else
            {
                playerGoalieStats.Loss = "0-1-0";
            }
        }

        /// <summary>
        /// Per team, picks the keeper with the most goalkeeper time; if the largest time is shared,
        /// the starting keeper is used. Keeper A at 60:00 and B at 30:00 gives A; both at 45:00
        /// gives the starter.
        /// </summary>
        private TeamsValue<int?> GetMostPlayedOrStartingGoalkeepers(string fixtureId, TimeSpan currentPhaseTime)
        {
            TeamsValue<int?> startingGks = playersOnPitchAggregator.GetStarters(fixtureId)
                                                            .TeamsGoalkeepers;
            TeamsGoalKeepers allGoalKeepers = playersOnPitchAggregator.GetAllPlayedGoalKeepers(fixtureId);
            // Reads the FixtureId property rather than the parameter, so GetGame must set it
            // first.
            var phase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;
            TeamsValue<Dictionary<int, PlayerPlayTime>> playerGameTimes = TeamsValue.Teams
                                                                                    .Map(tId => playTimeCalculator
                                                                                        .CalculatePlayersPlayTimes(fixtureId, currentPhaseTime, phase, tId));
            return allGoalKeepers
                   .Map(
                       (tId, gks) =>
                           gks.Select(gkId => playerGameTimes.GetTeamValue(tId)[gkId]).ToArray())
                   .Map(gks => gks.MaxByMultiple(t => t.GetTotalTimeAsGoalkeeper().GameClock))
                   .Map((tId, gks) => gks.Count == 1 ? gks.Single().PlayerId : startingGks.GetTeamValue(tId));
        }

        /// <summary>
        /// A missing stats row gives zeros; Penalties is reds plus yellows.
        /// </summary>
        private static PenaltiesSummary TranslatePlayerPenaltiesSummary(PlayerStats playerStats)
        {
            int redCards = playerStats?.RedCards ?? 0;
            int yellowCards = playerStats?.YellowCards ?? 0;
            return new PenaltiesSummary
            {
                Fouls = playerStats?.FoulsCommitted ?? 0,
                YellowCards = yellowCards,
                RedCards = redCards,
                Penalties = redCards + yellowCards
            };
        }

        /// <summary>
        /// Each count is limited to actions for this team scored by this player. HatTricks is 1
        /// when the player scored three or more.
        /// </summary>
        private GoalsSummary TranslatePlayerGoalsSummary(PlayerStats playerStats, int playerId, TeamId teamId)
        {
            var summary = new GoalsSummary
            {
                GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId && WinningScoringAction.Scorer?.PlayerId == playerId ? 1 : 0,
                UnassistedGoals = ScoringActions.Count(s =>
                    s.PointForTeam() == teamId && s.Scorer?.PlayerId == playerId && s.Assist == null && s.SecondAssist == null),
                FirstGoals = FirstScoringAction?.PointForTeam() == teamId && FirstScoringAction.Scorer?.PlayerId == playerId ? 1 : 0,
                OvertimeGoals = ScoringActions.Count(s =>
                    s.PointForTeam() == teamId && s.Scorer?.PlayerId == playerId && s.Phase.Type == PhaseType.ExtraTime),
                ShootoutGoals =
                    PenaltyShootoutKicks.Count(
                        p => p.Team == teamId && p.PlayerId == playerId && p.Outcome == PenaltyOutcome.Goal),
                GameTyingGoals = GetTyingGoals(teamId).Count(g => g.Scorer?.PlayerId == playerId),
                HatTricks = playerStats?.ScoredGoals >= 3 ? 1 : 0
            };
            return summary;
        }

        /// <summary>
        /// A missing stats row gives zeros for every field.
        /// </summary>
        private static ShotsSummary TranslatePlayerShotsSummary(PlayerStats playerStats)
        {
            return new ShotsSummary
            {
                Goals = playerStats?.ScoredGoals ?? 0,
                Assists = playerStats?.Assists ?? 0,
                TotalShots = playerStats?.TotalShots ?? 0,
                ShotsOnGoal = playerStats?.ShotOnGoal ?? 0,
                PenaltyShotGoals = playerStats?.PenaltyGoals ?? 0,
                PenaltyShotsAttempted = playerStats?.PenaltyKicks ?? 0
            };
        }

        /// <summary>
        /// Starts with each team's starting keeper at period 1 and '00:00', team one first, then
        /// adds a change for each substitution whose outgoing player was that team's keeper just
        /// before it, naming the incoming player.
        /// </summary>
        private GoalieChange[] GetGoalieChanges()
        {
            PlayersOnPitch firstPlayersOnPitchs = playersOnPitchAggregator.GetStarters(FixtureId);

            GoalieChange homeGoalKeeperWhenStart = GetGoalieChange(firstPlayersOnPitchs.TeamOneGoalkeeper, TeamId.TeamOne, 1, "00:00");
            GoalieChange visitorGoalKeeperWhenStart = GetGoalieChange(firstPlayersOnPitchs.TeamTwoGoalkeeper, TeamId.TeamTwo, 1, "00:00");

            var goalIds = new List<GoalieChange>
            {
                homeGoalKeeperWhenStart,
                visitorGoalKeeperWhenStart
            };

            goalIds.AddRange(pbpCalculator.GetSubstitutions(FixtureId)
                                          .Select(substitution =>
                                              new
                                              {
                                                  substitution,
                                                  playersOnPitch = playersOnPitchAggregator
                                                      .GetPlayersOnPitchBeforeAction(FixtureId, substitution.Id)
                                              })
                                          .Where(a => a.playersOnPitch.GetTeamGoalkeeper(a.substitution.TeamId) == a.substitution.OutPlayerId)
                                          .Select(a => GetGoalieChange(a.substitution.InPlayerId, a.substitution.TeamId,
                                              a.substitution.Phase.GetPeriodNumber(Rules), a.substitution.Time.ToXmlClockFormat())));
            return goalIds.ToArray();
        }

        /// <summary>
        /// An unknown or missing player gives empty shirt number and name, but the change is still
        /// listed.
        /// </summary>
        private GoalieChange GetGoalieChange(int? playerId, TeamId teamId, int period, string time)
        {
            Player player = GetPlayer(teamId, playerId);

            var change = new GoalieChange
            {
                HomeAway = GetTeamHomeAway(teamId),
                TeamId = GetXmlTeamId(GetTeam(teamId)),
                Period = period,
                Time = time
            };

            change.ShirtNumber = player?.Number ?? string.Empty;
            change.FullName = player?.FullNameStartingSurnameWithSeparator() ?? string.Empty;
            return change;
        }


        /// <summary>
        /// Only true maps to Yes; false and null map to No.
        /// </summary>
        private static YesNo TranslateYesNo(bool? value)
        {
            return value == true ? YesNo.Yes : YesNo.No;
        }

        /// <summary>
        /// Maps weather one to one by name. Unlisted values throw.
        /// </summary>
        private static WeatherCondition Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition weather)
        {
            switch (weather)
            {
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.None:
                    return WeatherCondition.None;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Sun:
                    return WeatherCondition.Sun;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Clouds:
                    return WeatherCondition.Clouds;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Rain:
                    return WeatherCondition.Rain;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Snow:
                    return WeatherCondition.Snow;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Fog:
                    return WeatherCondition.Fog;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Roof:
                    return WeatherCondition.Roof;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.PartlyCloudy:
                    return WeatherCondition.PartlyCloudy;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Wind:
                    return WeatherCondition.Wind;
                default: throw new ArgumentOutOfRangeException(nameof(weather), weather, null);
            }
        }

        /// <summary>
        /// Home advantage is home and Away is away. Any other value throws.
        /// </summary>
        private static HomeAway TranslateHomeAway(TeamAdvantage teamAdvantage)
        {
            switch (teamAdvantage)
            {
                case TeamAdvantage.Home: return HomeAway.Home;
                case TeamAdvantage.Away: return HomeAway.Away;
                default: throw new ArgumentOutOfRangeException(nameof(teamAdvantage), teamAdvantage, null);
            }
        }

        /// <summary>
        /// Both assistant types share one title; an unlisted type throws.
        /// </summary>
        private static string TranslateOfficialType(OfficialType officialType)
        {
            switch (officialType)
            {
                case OfficialType.Referee: return "Referee";
                case OfficialType.AssistantReferee1: return "Asst. Referee";
                case OfficialType.AssistantReferee2: return "Asst. Referee";
                case OfficialType.AlternateOfficial: return "Alt. Official";
                case OfficialType.MatchCommissioner: return "Game Commissioner";

                default: throw new ArgumentOutOfRangeException(nameof(officialType), officialType, null);
            }
        }

        /// <summary>
        /// Takes the first usable id in order: non-blank ExternalId, non-zero MatchId, non-zero
        /// Number. Null when none qualifies.
        /// </summary>
        private static string GetGameId(GameDetails gameDetails)
        {
            if (!string.IsNullOrWhiteSpace(gameDetails.ExternalId))
            {
                return gameDetails.ExternalId;
            }
            if (gameDetails.MatchId != 0)
            {
                return gameDetails.MatchId.ToString();
            }
            if (gameDetails.Number != 0)
            {
                return gameDetails.Number.ToString();
            }
            return null;
        }

        /// <summary>
        /// Prefers the long code and falls back to the short code when the long one is blank. A
        /// null team, e.g. TeamId.None, gives an empty string.
        /// </summary>
        private static string GetXmlTeamId(Team team)
        {
            if (team == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrWhiteSpace(team.LongTeamCode))
            {
                return team.ShortTeamCode;
            }
            return team.LongTeamCode;
        }

        /// <summary>
        /// Takes the first run of digits in the external id, e.g. 'T-0042x7' gives '0042'. Blank
        /// ids or ids without digits give an empty string.
        /// </summary>
        private static string GetXmlTeamCode(string externalId)
        {
            string result = string.Empty;
            if (!string.IsNullOrWhiteSpace(externalId))
            {
                var match = System.Text.RegularExpressions.Regex.Match(externalId, @"\d+");
                if (match.Success)
                {
                    result = match.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// A null record starts from TeamRecord.Zero. Only conference games change it.
        /// </summary>
        private TeamRecord GetUpdatedTeamConferenceRecord(TeamId teamId, Team team)
        {
            TeamRecord record = team.ConferenceRecord ?? TeamRecord.Zero;

            if (!GameDetails.IsConferenceGame.GetValueOrDefault(false))
            {
                return record;
            }

            return UpdateTeamRecord(teamId, record);
        }
        
        /// <summary>
        /// A null record starts from TeamRecord.Zero and is updated for every game.
        /// </summary>
        private TeamRecord GetUpdatedTeamCompetitionRecord(TeamId teamId, Team team)
        {
            TeamRecord record = team.CompetitionRecord ?? TeamRecord.Zero;
            return UpdateTeamRecord(teamId, record);
        }

        /// <summary>
        /// Leaves the record unchanged until the game has ended, and for abandoned games. A None
        /// winner adds a tie to both teams, which covers every shootout game; otherwise the winner
        /// gains a win and the other team a loss.
        /// </summary>
        private TeamRecord UpdateTeamRecord(TeamId teamId, TeamRecord record)
        {
            if (!phaseAggregator.IsGameEnded(FixtureId) || phaseAggregator.IsGameAbandoned(FixtureId))
            {
                return record;
            }

            if (WinningTeamId == TeamId.None)
            {
                return record.IncreaseTies();
            }
            if (WinningTeamId != teamId)
            {
                return record.IncreaseLosses();
            }
            return record.IncreaseWins();
        }

        /// <summary>
        /// Competition record first, then conference record, joined by ', '.
        /// </summary>
        private static string FormatRecord(TeamRecord competitionStatistics, TeamRecord conferenceStatistics)
        {
            return competitionStatistics.ToAltavanFormat() + ", " + conferenceStatistics.ToAltavanFormat();
        }

        /// <summary>
        /// TeamId.None gives null, which GetXmlTeamId turns into an empty string; any other value
        /// throws.
        /// </summary>
        private Team GetTeam(TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne: return TeamOne;
                case TeamId.TeamTwo: return TeamTwo;
                case TeamId.None: return null;
                default: throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        /// <summary>
        /// Chooses by TeamOne's advantage: when TeamOne is not home, TeamTwo is the home team, and
        /// likewise for away.
        /// </summary>
        private Team GetTeam(HomeAway teamId)
        {
            switch (teamId)
            {
                case HomeAway.Home:
                    return TranslateHomeAway(TeamOne.TeamAdvantage) != HomeAway.Home ? TeamTwo : TeamOne;
                case HomeAway.Away:
                    return TranslateHomeAway(TeamOne.TeamAdvantage) != HomeAway.Away ? TeamTwo : TeamOne;
                default: throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        /// <summary>
        /// Only TeamOne and TeamTwo are accepted; TeamId.None throws here.
        /// </summary>
        private Player[] GetGamePlayers(TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne: return TeamOnePlayers;
                case TeamId.TeamTwo: return TeamTwoPlayers;
                default: throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        /// <summary>
        /// A null team or player id gives null; otherwise the first squad entry with that id, or
        /// null if none.
        /// </summary>
        private Player GetPlayer(TeamId? teamId, int? playerId)
        {
            if (!playerId.HasValue || !teamId.HasValue)
            {
                return null;
            }
            return GetGamePlayers(teamId.Value).FirstOrDefault(p => p.Id == playerId);
        }

        /// <summary>
        /// Reads ScoreInGame, so it runs only after GetGame has cached the score.
        /// </summary>
        private TeamId GetWinningTeam()
        {
            if (phaseAggregator.HasPenaltyShootout(FixtureId))
            {
                return TeamId.None;
            }
            return ScoreInGame.GetTeamWithHigherStats();
        }

        /// <summary>
        /// Asks the setup aggregator for the home team id on every call.
        /// </summary>
        private HomeAway GetTeamHomeAway(TeamId teamId)
        {
            var homeTeamId = gameSetup.GetHomeTeamId(FixtureId);
            // Any id that is not the home team's, including TeamId.None, is reported as Away.
            return teamId != homeTeamId ? HomeAway.Away : HomeAway.Home;
        }
    }
}
