/*
 * Builds the XmlGame publishing model for one fixture from the football aggregators. GetGame first
 * pulls every aggregate it needs (game clock, end time, box stats, scoring actions, shootout
 * kicks, setup data and the action log) into instance properties. The private Get and Translate
 * methods then read those properties to fill the venue, cards, scores, shootouts, status,
 * play-by-play, goalie changes and both team blocks. Because the helpers read this shared state
 * instead of parameters, they give meaningful results only after GetGame has loaded the fixture.
 * Domain enums and ids are mapped to output enums, team codes and text lines, and unrecognised
 * enum values throw ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core.Extensions;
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
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Aggregators.Time;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using CardType = QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType;
using FreeKickReason = QuadeTra.LiveStats.Football.Domain.Events.FreeKicks.FreeKickReason;
using PenaltyOutcome = QuadeTra.LiveStats.Football.Domain.Events.Penalties.PenaltyOutcome;
using Player = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player;
using Rules = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Rules;
using Team = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Team;
using GameDetails = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.GameDetails;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using PlayingPosition = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.PlayingPosition;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations {

	/// <summary>
	/// Holds a per-call snapshot of one fixture's aggregates; each GetGame call overwrites every
	/// property below before any translation runs.
	/// </summary>
	public class ModelTranslator {
		/// <summary>
		/// Set first in GetGame because every aggregator query below and in the helpers is keyed by
		/// it.
		/// </summary>
		private string FixtureId { get; set; }
		private TimeSpan CurrentGameTime { get; set; }
		/// <summary>
		/// Null while the phase aggregator reports no end time; GetVenue then leaves GameEndTime
		/// and GameDuration unset.
		/// </summary>
		private DateTime? GameEndTimeUtc { get; set; }
		/// <summary>
		/// TeamId.None when neither side has the higher score; UpdateTeamRecord turns that into a
		/// tie.
		/// </summary>
		private TeamId WinningTeamId { get; set; }

		/// <summary>
		/// Whole-game box stats computed at CurrentGameTime; the per-period array drives line
		/// scores and saves-by-period lists.
		/// </summary>
		private BoxStats BoxStats { get; set; }
		private BoxStatsByPeriod[] BoxStatsByPeriod { get; set; }
		private QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.TeamsGoalKeepers TeamsGoalKeepers { get; set; }
		/// <summary>
		/// May be null when there is no winning goal; goal summaries use null-conditional access,
		/// and AddGoaliesWinLossTie then records a tie.
		/// </summary>
		private ScoringAction WinningScoringAction { get; set; }
		/// <summary>
		/// Taken as the first element of ScoringActions, so it relies on the order that calculator
		/// returns.
		/// </summary>
		private ScoringAction FirstScoringAction { get; set; }
		private ScoringAction[] ScoringActions { get; set; }
		private PenaltyShootoutKick[] PenaltyShootoutKicks { get; set; }
		private Action[] PlayByPlayActions { get; set; }

		/// <summary>
		/// Setup data read once per GetGame; GetTeam and GetGamePlayers hand these references back
		/// instead of querying the setup aggregator again.
		/// </summary>
		private Rules Rules { get; set; }
		private Team TeamOne { get; set; }
		private Team TeamTwo { get; set; }
		private GameDetails GameDetails { get; set; }
		/// <summary>
		/// The full action log for the fixture, materialised once so cards, scores, shootouts and
		/// play-by-play all filter the same list.
		/// </summary>
		public Action[] ActionLogActions { get; set; }
		private Player[] TeamOnePlayers { get; set; }
		private Player[] TeamTwoPlayers { get; set; }

    /// <summary>
    /// Injected aggregators and calculators; the translator only queries them and keeps no other
    /// reference to their results beyond the properties above.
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

		#region Translation Specific Methods
		public ModelTranslator(ActionLogAggregator actionLog, PhaseAggregator phaseAggregator,
			BoxStatsCalculator boxStatsCalculator, PlayByPlayCalculator pbpCalculator,
			GameSetupAggregator gameSetup, ScoreCalculator scoreCalculator,
			PlayersOnPitchAggregator playersOnPitchAggregator, PlayerPlayTimeCalculator playTimeCalculator,
			GameTimeAggregator gameTimeAggregator) {
			this.actionLog = actionLog;
			this.phaseAggregator = phaseAggregator;
			this.boxStatsCalculator = boxStatsCalculator;
			this.pbpCalculator = pbpCalculator;
			this.gameSetup = gameSetup;
			this.scoreCalculator = scoreCalculator;
			this.playersOnPitchAggregator = playersOnPitchAggregator;
			this.playTimeCalculator = playTimeCalculator;
			this.gameTimeAggregator = gameTimeAggregator;
		}

		/// <summary>
		/// Loads every aggregate into the properties first and only then builds the model, because
		/// the property initialisers below call helpers that read those properties. Moving a Get
		/// call above its load would read the previous fixture's data or null. The team array is
		/// filled after construction: index 0 is always the away team and index 1 the home team.
		/// </summary>
		public XmlGame GetGame(string fixtureId) {
			FixtureId = fixtureId;
			CurrentGameTime = gameTimeAggregator.GetGameTime(FixtureId);
			GameEndTimeUtc = phaseAggregator.GetGameEndTime(FixtureId);
			// Needs FixtureId already set, since GetWinningTeam queries by it.
			WinningTeamId = GetWinningTeam();
			BoxStats = boxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime);
			BoxStatsByPeriod = boxStatsCalculator.GetBoxStatsByPeriod(FixtureId);
			TeamsGoalKeepers = playersOnPitchAggregator.GetAllPlayedGoalKeepers(FixtureId);
			WinningScoringAction = pbpCalculator.GetWinningGoalOrDefault(FixtureId);
			ScoringActions = pbpCalculator.GetSuccessfulScoringActions(FixtureId);
			// FirstOrDefault leaves this null when no successful scoring action exists, which the
			// goal summaries treat as no first goal.
			FirstScoringAction = ScoringActions.FirstOrDefault();
			PenaltyShootoutKicks = pbpCalculator.GetPenaltyShootoutKicks(FixtureId);
			PlayByPlayActions = pbpCalculator.GetPlayByPlay(FixtureId);
			Rules = gameSetup.GetGameRules(FixtureId);
			TeamOne = gameSetup.GetTeamOne(FixtureId);
			TeamTwo = gameSetup.GetTeamTwo(FixtureId);
			TeamOnePlayers = gameSetup.GetTeamOnePlayers(FixtureId);
			TeamTwoPlayers = gameSetup.GetTeamTwoPlayers(FixtureId);
			GameDetails = gameSetup.GetGameDetails(FixtureId);
			ActionLogActions = actionLog.EnumerateActions(FixtureId).ToArray();

			// Generated uses local DateTime.Now, while game times below are shifted from UTC by
			// the fixture's own offset.
			var xmlGame = new XmlGame() {
				Generated = DateTime.Now.ToXmlDateFormat(),
				Version = "1.14.00",
				Stars = new Star[0],
				Source = "Soccer LiveStats In-Arena Tool",
				Venue = GetVenue(),
				Cards = GetCards(),
				Scores = GetScores(),
				PenaltyShootouts = GetPenaltyShootouts(),
				Status = GetStatus(),
				PlayByPlay = GetPlayByPlay(),
				GoalieChanges = GetGoalieChanges(),
				Teams = new Model.Team[2],
			};
			xmlGame.Teams[0] = GetTeamXmlModel(gameSetup.GetAwayTeamId(fixtureId));
			xmlGame.Teams[1] = GetTeamXmlModel(gameSetup.GetHomeTeamId(fixtureId));
			return xmlGame;
		}

		/// <summary>
		/// Collects venue, rules, officials and timing. Start time is ScheduledOn shifted by the
		/// fixture's UTC offset; for example ScheduledOn 18:00 with offset +02:00 gives a local
		/// start of 20:00.
		/// </summary>
		private Venue GetVenue() {
			var home = GetTeam(HomeAway.Home);
			var away = GetTeam(HomeAway.Away);
			// ScheduledOn is combined with the offset to get local time, so it is treated as a UTC
			// value here and in the duration below.
			var gameStart = GameDetails.ScheduledOn + GameDetails.TimeZoneOffsetFromUtc;

			var venue = new Venue() {
				Rules = new Model.Rules() {
					OvertimeLength = (int) Rules.ExtraTimeHalfLength.TotalMinutes,
					PeriodLength = (int) Rules.HalfLength.TotalMinutes,
					Periods = Rules.NumberOfHalves
				},
				ShowingRules = new ShowRules() { },
				Officials = gameSetup.GetOfficials(FixtureId).Select(TranslateOfficial).ToArray(),
				GameId = GetGameId(GameDetails),
				HomeTeamName = home.Name,
				HomeTeamId = GetXmlTeamId(home),
				AwayTeamName = away.Name,
				AwayTeamId = GetXmlTeamId(away),
				GameStartDate = gameStart.ToXmlDateFormat(),
				GameStartTime = gameStart.ToPakTimeFormat(),
				Location = GameDetails.City,
				Stadium = GameDetails.Venue,
				Attendance = GameDetails.Attendance.ToString(),
				LeagueGame = TranslateYesNo(GameDetails.IsConferenceGame),
				NeutralGame = TranslateYesNo(GameDetails.IsNeutralVenue),
				WeatherCondition = Translate(GameDetails.WeatherCondition)
			};
			// End time and duration are set only once the game has an end time. Example: scheduled
			// 18:00, ended 19:55 UTC, offset +02:00 gives end time 21:55 and a duration of 1:55.
			if (GameEndTimeUtc.HasValue) {
				var gameEnd = GameEndTimeUtc.Value + GameDetails.TimeZoneOffsetFromUtc;
				venue.GameEndTime = gameEnd.ToPakTimeFormat();
				// Duration is measured from the scheduled start, not from an actual kickoff, so a
				// late kickoff lengthens it.
				var gameDuration = GameEndTimeUtc.Value - GameDetails.ScheduledOn;
				venue.GameDuration = gameDuration.ToXmlClockHourMinuteFormat();
			}

			return venue;
		}

		/// <summary>
		/// Emits one card per Booking in action-log order and numbers them 1, 2, 3 in that order,
		/// including sin bins, which the enum mapping publishes as yellow.
		/// </summary>
		private Card[] GetCards() {
			var bookings = ActionLogActions.OfType<Booking>().ToArray();
			var cards = new List<Card>();
			var i = 1;
			foreach (var booking in bookings) {
				var card = Translate(booking, Rules);
				card.SequentialPenaltyNumber = i;
				i++;
				cards.Add(card);
			}
			return cards.ToArray();
		}

		/// <summary>
		/// Fills card type, clock, period and team from the booking; player fields stay unset when
		/// the booked member is not found among the team's players, such as staff or a missing id.
		/// </summary>
		private Card Translate(Booking booking, Rules rules) {
			var card = new Card() {
				Type = Translate(booking.CardType),
				Time = booking.Time.ToXmlClockFormat(),
				Period = booking.Phase.GetPeriodNumber(rules),
				TeamId = GetXmlTeamId(GetTeam(booking.TeamId)),
				HomeAway = GetTeamHomeAway(booking.TeamId)
			};

			var player = GetPlayer(booking.TeamId, booking.TeamMemberId);
			if (player != null) {
				card.CheckName = player.CheckName();
				card.FullName = player.FullName();
				card.ShirtNumber = player.Number;
			}
			return card;
		}

		/// <summary>
		/// Maps domain card types one to one except SinBin; any other value throws, which would
		/// abort the whole GetGame call.
		/// </summary>
		private Model.CardType Translate(CardType cardType) {
			switch (cardType) {
				case CardType.Yellow:
					return Publishing.Model.CardType.Yellow;
				case CardType.Red:
					return Publishing.Model.CardType.Red;
				case CardType.SecondYellow:
					return Publishing.Model.CardType.SecondYellow;
				// A sin bin is published as a yellow card instead of throwing.
				case CardType.SinBin:
					return Publishing.Model.CardType.Yellow;
				default:
					throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null);
			}
		}

		/// <summary>
		/// Skips scoring actions whose GoalForTeam is None, then numbers the rest 1, 2, 3 in
		/// action-log order, so numbering counts only credited goals.
		/// </summary>
		private Score[] GetScores() {
			var scoringActions = ActionLogActions.OfType<ScoringAction>().Where(s => s.GoalForTeam != TeamId.None);
			var i = 1;
			var scores = new List<Score>();
			foreach (var scoringAction in scoringActions) {
				var score = Translate(scoringAction, Rules);
				score.SequentialGoalNumber = i;
				i++;
				scores.Add(score);
			}
			return scores.ToArray();
		}

		/// <summary>
		/// Team and home/away come from PointForTeam, so an own goal is credited to the benefiting
		/// side while the scorer lookup below uses the scorer's own team.
		/// </summary>
		private Score Translate(ScoringAction scoringAction, Rules rules) {
			var score = new Score {
				HomeAway = GetTeamHomeAway(scoringAction.PointForTeam()),
				ScoringTeamId = GetXmlTeamId(GetTeam(scoringAction.PointForTeam())),
				Period = scoringAction.Phase.GetPeriodNumber(rules),
				Time = scoringAction.Time.ToXmlClockFormat()
			};

			var scorer = GetPlayer(scoringAction.Scorer?.TeamId, scoringAction.Scorer?.PlayerId);
			if (scorer != null) {
				score.ScorerShirtNumber = scorer.Number;
				score.ScorerFullName = scorer.FullName();
				score.CheckName = scorer.CheckName();
				// Reads the scorer's Goals from box stats recomputed at this goal's game time,
				// falling back to 0 when the scorer has no stats row; this is one box-stats
				// calculation per identified scorer.
				score.ScorerSeasonGoalsCount = boxStatsCalculator
					.GetBoxStats(FixtureId, scoringAction.Time)
					.GetTeamBoxStats(scoringAction.Scorer.TeamId)
					.PlayersStats
					.FirstOrDefault(p => p.PlayerId == scoringAction.Scorer.PlayerId)?.Goals ?? 0;
			}

			// Assist names are filled independently, so a second assist can appear without a first
			// one here, unlike the play-by-play text.
			var assist = GetPlayer(scoringAction.Assist?.TeamId, scoringAction.Assist?.PlayerId);
			if (assist != null) {
				score.FirstAssistFullName = assist.FullName();
			}

			var secondAssist = GetPlayer(scoringAction.SecondAssist?.TeamId, scoringAction.SecondAssist?.PlayerId);
			if (secondAssist != null) {
				score.SecondAssistFullName = secondAssist.FullName();
			}

			if (!string.IsNullOrEmpty(scoringAction.Description)) {
				score.Description = scoringAction.Description;
			}

			return score;
		}

		/// <summary>
		/// Returns null rather than an empty array when the action log has no shootout kicks.
		/// </summary>
		private PenaltyShootout[] GetPenaltyShootouts() {
			var psKicks = ActionLogActions.OfType<PenaltyShootoutKick>().ToArray();
			return psKicks.Any() ? psKicks.Select(TranslatePsoSectionKick).ToArray() : null;
		}

		/// <summary>
		/// Player fields are set only when the kicker is found in that team's roster.
		/// </summary>
		private PenaltyShootout TranslatePsoSectionKick(PenaltyShootoutKick psoDomainKick) {
			var penaltyKick = new PenaltyShootout {
				HomeAway = GetTeamHomeAway(psoDomainKick.Team),
				TeamId = GetXmlTeamId(GetTeam(psoDomainKick.Team)),
				Outcome = Translate(psoDomainKick.Outcome)
			};

			var player = GetPlayer(psoDomainKick.Team, psoDomainKick.PlayerId);
			if (player != null) {
				penaltyKick.ShirtNumber = player.Number;
				penaltyKick.FullName = player.FullName();
			}
			return penaltyKick;
		}

		/// <summary>
		/// A missing outcome maps to Empty; any present value other than Goal counts as Missed.
		/// </summary>
		private PenaltyShootoutOutcome Translate(PenaltyOutcome? outcome) {
			if (!outcome.HasValue) {
				return PenaltyShootoutOutcome.Empty;
			}

			return outcome.Value == PenaltyOutcome.Goal
				? Model.PenaltyShootoutOutcome.Made
				: Model.PenaltyShootoutOutcome.Missed;
		}
		#endregion

		#region Play By Play
		/// <summary>
		/// Builds one PeriodPlayByPlay per phase from the phase aggregator, in its order. The
		/// shootout period gets no header plays; period 1 starts with goalie declarations; every
		/// later period starts with a period-start play followed by both teams' starters. Then the
		/// phase's actions are translated and appended in log order. SequenceNumber runs across all
		/// periods starting at 0 and is given only to Play objects, so score lines between plays
		/// get none.
		/// </summary>
		private PlayByPlay GetPlayByPlay() {
			var pbp = new PlayByPlay();
			var phases = phaseAggregator.GetPhases(FixtureId);

			var periodsPlayByPlay = new List<PeriodPlayByPlay>();
			var sequenceNumber = 0;
			foreach (var phase in phases) {
				var periodPlayByPlay = new PeriodPlayByPlay();
				var period = phase.GetPeriodNumberString(Rules);
				periodPlayByPlay.PeriodNumber = period;
				// Matches actions to the current phase by equality of their Phase value, so
				// actions whose phase is not in the aggregator's list never appear.
				var phaseTimedActions = ActionLogActions.Where(a => a.Phase == phase).ToArray();

				var translatedPlays = new List<PlayBase>();
				// Null when the phase has no PhaseStart action; GetTeamStarterGoalies handles
				// that, while GetPeriodStartPlay and GetPhaseStartersPlays dereference it.
				var periodStart = phaseTimedActions.OfType<PhaseStart>().FirstOrDefault();

				if (period != "SO") {
					if (period == "1") {
						var startersDeclarations = GetTeamStarterGoalies(periodStart);
						if (startersDeclarations != null) {
							translatedPlays.AddRange(startersDeclarations);
						}
					}
					else {
						translatedPlays.Add(GetPeriodStartPlay(periodStart));
						var startersPlay = GetPhaseStartersPlays(periodStart);
						translatedPlays.AddRange(startersPlay);
					}
				}

				foreach (var playByPlayAction in phaseTimedActions) {
					var translationResult = Translate(playByPlayAction);
					// Unhandled actions and unsupported free-kick reasons translate to null and
					// are skipped here.
					if (translationResult != null && translationResult.Length > 0) {
						translatedPlays.AddRange(translationResult);
					}
				}

				// Example: periods with 3 and 2 Play items get numbers 0 to 2 and 3 to 4; an
				// interleaved CurrentPlayScore is passed over.
				translatedPlays.ForEach(a => {
					if (a is Play play) {
						play.SequenceNumber = sequenceNumber;
						sequenceNumber++;
					}
				});
				periodPlayByPlay.Plays = translatedPlays.ToArray();
				periodsPlayByPlay.Add(periodPlayByPlay);
			}

			// The final running score is appended only to the last period; Last() throws when the
			// phase list is empty, so at least one phase is required.
			var inGameScore = scoreCalculator.GetInGameScore(FixtureId);
			var currentScore = periodsPlayByPlay.Last().Plays.Append(GetCurrentScoreMessage(inGameScore.TeamOneStats, inGameScore.TeamTwoStats)).ToArray();
			periodsPlayByPlay.Last().Plays = currentScore;
			pbp.PeriodsPlayByPlays = periodsPlayByPlay.ToArray();
			return pbp;
		}

		/// <summary>
		/// Uses the players on pitch right after the phase start, so changes made at the break are
		/// reflected. Team two's line is returned before team one's.
		/// </summary>
		private Play[] GetPhaseStartersPlays(PhaseStart phaseStartAction) {
			var playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, phaseStartAction.Id);
			var goalieTeamOne = GetPhaseStartersPlay(playersOnPitch.TeamOnePlayers, TeamId.TeamOne);
			var goalieTeamTwo = GetPhaseStartersPlay(playersOnPitch.TeamTwoPlayers, TeamId.TeamTwo);

			goalieTeamOne.Clock = phaseStartAction.Time.ToXmlClockFormat();
			goalieTeamTwo.Clock = phaseStartAction.Time.ToXmlClockFormat();
			return new [] { goalieTeamTwo, goalieTeamOne};
		}

		/// <summary>
		/// Unknown player ids are dropped before formatting. Aggregate starts from an empty string
		/// and prefixes every entry, the first included, with ", ", so two players give "FOR CODE:
		/// , #n1 name1, #n2 name2.".
		/// </summary>
		private Play GetPhaseStartersPlay(int[] teamPlayers, TeamId teamId) {
			var team = GetTeam(teamId);
			var teamIdValue = GetXmlTeamId(team);

			var phaseStarters = new Play {
				ActionType = ActionType.PeriodStartersDeclaration,
				Team = teamIdValue,
				HomeAway = TranslateHomeAway(team.TeamAdvantage)
			};

			var nonNullPlayers = teamPlayers.Select(playerId => GetPlayer(teamId, playerId)).Where(player => player != null).ToArray();
			var startersListText = nonNullPlayers.Aggregate("", (prev, player) => prev + ", " + FormatStartedPlayer(player));
			phaseStarters.Text = "FOR " + teamIdValue + ": " + startersListText + ".";
			return phaseStarters;
		}

		private string FormatStartedPlayer(Player player) {
			return "#" + player.Number + " " + player.FullNameStartingSurnameWithSeparator();
		}

		/// <summary>
		/// Regular periods get an ordinal (1 gives "1st", 2 gives "2nd"); extra-time period 1 gives
		/// "OT" and period 2 "OT2"; a shootout gives "SO"; any other type leaves the label empty.
		/// </summary>
		private Play GetPeriodStartPlay(PhaseStart phaseStart) {
			var displayedPeriod = "";
			var period = phaseStart.Phase.Number;
			if (phaseStart.Phase.Type == PhaseType.Regular) {
				displayedPeriod = $"{period}{GetNumberPlacementString(period)}";
			}

			if (phaseStart.Phase.Type == PhaseType.ExtraTime) {
				displayedPeriod = period == 1 ? "OT" : $"OT{period}";
			}

			if (phaseStart.Phase.Type == PhaseType.Shootout) {
				displayedPeriod = "SO";
			}

			var play = new Play() {
				Clock = phaseStart.Time.ToXmlClockFormat(),
				ActionType = ActionType.PeriodStart,
			};

			play.Text = "Start of " + displayedPeriod + " period [" + play.Clock + "].";

			return play;
		}

		/// <summary>
		/// Only 1, 2 and 3 get special suffixes; every other number, 11 and 21 included, gets "th".
		/// </summary>
		private string GetNumberPlacementString(int number) {
			switch (number) {
				case 1:
					return "st";
				case 2:
					return "nd";
				case 3:
					return "rd";
				default:
					return "th";
			}
		}

		/// <summary>
		/// Returns null when period 1 has no PhaseStart, and the caller then adds no declarations.
		/// Otherwise team one's goalie line precedes team two's, the reverse of
		/// GetPhaseStartersPlays.
		/// </summary>
		private Play[] GetTeamStarterGoalies(PhaseStart phaseStartAction) {
			if (phaseStartAction == null) {
				return null;
			}

			var playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, phaseStartAction.Id);
			var goatOneStarter = GetGoalieStarterPlay(playersOnPitch.TeamOneGoalkeeper, TeamId.TeamOne);
			var goatTwoStarter = GetGoalieStarterPlay(playersOnPitch.TeamTwoGoalkeeper, TeamId.TeamTwo);

			goatOneStarter.Clock = phaseStartAction.Time.ToXmlClockFormat();
			goatTwoStarter.Clock = phaseStartAction.Time.ToXmlClockFormat();
			return new[] { goatOneStarter, goatTwoStarter };
		}

		/// <summary>
		/// Text stays null when the goalkeeper id is null or not in the roster, but the declaration
		/// play is still emitted.
		/// </summary>
		private Play GetGoalieStarterPlay(int? playerId, TeamId teamId) {
			var team = GetTeam(teamId);
			var goatStarter = new Play {
				ActionType = ActionType.GoalieDeclaration,
				HomeAway = TranslateHomeAway(team.TeamAdvantage),
				Team = GetXmlTeamId(team)
			};

			var goalie = GetPlayer(teamId, playerId);
			if (goalie != null) {
				goatStarter.Text = goalie.FullNameStartingSurnameWithSeparator() + " at goalie for " + team.Name;
			}
			return goatStarter;
		}

		/// <summary>
		/// Dispatches on runtime type and the first matching case wins, so the Goal case is tried
		/// before Shot. Goals and penalties can yield several plays, the rest at most one; anything
		/// unmatched returns null.
		/// </summary>
		private PlayBase[] Translate(Action action) {
			switch (action) {
				case Corner corner:
					return WrapPlayToArray(Translate(corner));
				case FreeKick freeKick:
					return WrapPlayToArray(Translate(freeKick));
				case Goal goal:
					return Translate(goal);
				case Shot shot:
					return WrapPlayToArray(Translate(shot));
				case Substitution substitution:
					return WrapPlayToArray(Translate(substitution));
				// The double negation means only plain yellow and red bookings produce a play;
				// second yellows and sin bins fall through to null.
				case Booking card when !card.CardType.NotIn(CardType.Yellow, CardType.Red):
					return WrapPlayToArray(Translate(card));
				case Penalty penalty:
					return Translate(penalty);
				case PenaltyShootoutKick psoKick:
					return WrapPlayToArray(Translate(psoKick));
				case PhaseEnd phaseEnd:
					return WrapPlayToArray(Translate(phaseEnd));
			}
			return null;
		}

		/// <summary>
		/// Keeps null as null so the caller's null check still skips untranslated actions.
		/// </summary>
		private PlayBase[] WrapPlayToArray(PlayBase @base) {
			if (@base == null) {
				return null;
			}
			return new[] {@base};
		}

		/// <summary>
		/// Period-end plays carry no team or home/away, only clock and text.
		/// </summary>
		private PlayBase Translate(PhaseEnd end) {
			return new Play() {
				Clock = end.Time.ToXmlClockFormat(),
				ActionType = ActionType.PeriodEnd,
				Text = "End of period " + end.Time.ToXmlPbPTextFormat() + "."
			};
		}

		private PlayBase Translate(Corner corner) {
			var cornerTeamId = GetXmlTeamId(GetTeam(corner.TeamId));
			return new Play() {
				Clock = corner.Time.ToXmlClockFormat(),
				ActionType = ActionType.Corner,
				Text = "Corner kick " + corner.Time.ToXmlPbPTextFormat() + ".",
				HomeAway = GetTeamHomeAway(corner.TeamId),
				Team = cornerTeamId
			};
		}

		private PlayBase Translate(Substitution substitution) {
			var affectedTeam = GetXmlTeamId(GetTeam(substitution.TeamId));
			var playerOut = GetPlayer(substitution.TeamId, substitution.OutPlayerId)?.FullNameStartingSurnameWithSeparator() ?? "unknown player";
			var playerIn = GetPlayer(substitution.TeamId, substitution.InPlayerId)?.FullNameStartingSurnameWithSeparator() ?? "unknown player";
			var subsText = affectedTeam + " substitution: " + playerIn + " for " + playerOut + ".";

			return new Play() {
				Clock = substitution.Time.ToXmlClockFormat(),
				ActionType = ActionType.Substitution,
				Text = subsText,
				HomeAway = GetTeamHomeAway(substitution.TeamId),
				Team = affectedTeam
			};
		}

		/// <summary>
		/// Any non-yellow card reaching here is labelled red. The name becomes "TEAM" when no
		/// player matches, and an empty string when a matched player yields a null name.
		/// </summary>
		private PlayBase Translate(Booking card) {
			var cardTeamId = GetXmlTeamId(GetTeam(card.TeamId));
			var player = GetPlayer(card.TeamId, card.TeamMemberId);
			var isYellow = card.CardType == CardType.Yellow;
			var cardColorText = isYellow ? "Yellow" : "Red";
			var officialName = player != null ? player.FullNameStartingSurnameWithSeparator() ?? "" : "TEAM";
			var cardMessage = cardColorText + " card on " + cardTeamId + " " + officialName + ".";

			return new Play() {
				Clock = card.Time.ToXmlClockFormat(),
				ActionType = isYellow ? ActionType.YellowCard : ActionType.RedCard,
				Text = cardMessage,
				HomeAway = GetTeamHomeAway(card.TeamId),
				Team = cardTeamId
			};
		}

		/// <summary>
		/// Produces up to three plays in order: an optional foul by the opponent of the awarded
		/// team, the penalty itself, and, when it scored, the running score after the penalty.
		/// </summary>
		private PlayBase[] Translate(Penalty penalty) {
			var penalizedTeamId = GetXmlTeamId(GetTeam(penalty.PenaltyAwardedTeam));
			var penaltyTaker = GetPlayer(penalty.PenaltyAwardedTeam, penalty.PenaltyTakerId);

			var penaltyDescriptionText = "";
			if (penalty.ResultsInGoal) {
				penaltyDescriptionText = "PENALTY KICK GOAL";
			}
			else {
				// On a miss the save is credited to the goalkeeper of the team opposite the
				// awarded team, as on the pitch right after the penalty action.
				var playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchAfterAction(FixtureId, penalty.Id);
				var penaltyTakerTeam = penalty.PenaltyAwardedTeam.Opponent();
				var goalieId = penaltyTakerTeam == TeamId.TeamOne
					? playersOnPitch.TeamOneGoalkeeper
					: playersOnPitch.TeamTwoGoalkeeper;
				var goalie = GetPlayer(penaltyTakerTeam, goalieId);
				penaltyDescriptionText = "PENALTY KICK MISS";
				if (goalie != null) {
					penaltyDescriptionText +=
						", saved by " + goalie.FullNameStartingSurnameWithSeparator();
				}
			}

			// Falls back to "by TEAM" when the taker is unknown; a known taker is written with
			// FullName rather than the surname-first form used elsewhere.
			var playerString = "by TEAM";
			if (penaltyTaker != null) {
				playerString = penaltyTaker.FullName();
			}

			var penaltyText = penalizedTeamId + " " + playerString + " " + penaltyDescriptionText + ".";
			var penaltyPlay = new Play() {
				Clock = penalty.Time.ToXmlClockFormat(),
				HomeAway = GetTeamHomeAway(penalty.PenaltyAwardedTeam),
				ActionType = ActionType.Penalty,
				Team = penalizedTeamId,
				Text = penaltyText
			};

			var result = new List<PlayBase>();

			// The foul play's home/away is the opposite of the penalty's. Its Text is set only
			// when a committer id exists; with an id not found in the roster it names the fouling
			// team instead.
			if (penalty.FoulCommitted) {
				var foulAgainstTeam = GetTeam(penalty.PenaltyAwardedTeam.Opponent());
				var foulPlay = new Play() {
					Team = GetXmlTeamId(foulAgainstTeam),
					ActionType = ActionType.Foul,
					HomeAway = penaltyPlay.HomeAway.Opponent()
				};

				if (penalty.FoulCommitterId.HasValue) {
					var foulCommitter = GetPlayer(penalty.PenaltyAwardedTeam.Opponent(), penalty.FoulCommitterId.Value);
					var foulText = foulCommitter != null
						? ("Foul on " + foulCommitter.FullNameStartingSurnameWithSeparator())
						: ("Foul on " + foulAgainstTeam.Name + ".");
					foulPlay.Text = foulText;
				}
				result.Add(foulPlay);
			}

			result.Add(penaltyPlay);

			if (penalty.ResultsInGoal) {
				var inGameScore = scoreCalculator.GetInGameScoreAfterAction(FixtureId, penalty.Id);
				result.Add(GetCurrentScoreMessage(inGameScore.TeamOneStats, inGameScore.TeamTwoStats));
			}
			
			return result.ToArray();
		}

		/// <summary>
		/// Text is assembled as "Shot by CODE", then an optional player, outcome zone and save
		/// note, each added after ", " except the player, and a final dot. Example: a saved low
		/// centre shot reads "Shot by CODE name, bottom center, saved by keeper.".
		/// </summary>
		private PlayBase Translate(Shot shot) {
			var shotTeamId = GetXmlTeamId(GetTeam(shot.TeamId));

			var shotPlay = new Play() {
				Clock = shot.Time.ToXmlClockFormat(),
				ActionType = ActionType.Shot,
				HomeAway = GetTeamHomeAway(shot.TeamId),
				Team = shotTeamId,
			};

			var shooter = GetPlayer(shot.TeamId, shot.PlayerId);
			var text = "Shot by " + shotTeamId;
			if (shooter != null) {
				text += " " + shooter.FullNameStartingSurnameWithSeparator();
			}

			var shotOutcomeZoneText = GetShotShotOutcomeZoneText(shot.OutcomeZone);
			if (shotOutcomeZoneText != null) {
				text += ", " + shotOutcomeZoneText;
			}

			var shotSaveText = GetShotSaveText(shot);
			if (shotSaveText != null) {
				text += ", " + shotSaveText;
			}

			shotPlay.Text = text;
			AddDotOnText(shotPlay);
			
			return shotPlay;
		}

		/// <summary>
		/// Returns null only for a missing zone; a zone value not listed below throws, aborting the
		/// whole translation.
		/// </summary>
		private string GetShotShotOutcomeZoneText(ShotOutcomeZone? shotOutcomeZone) {
			if (!shotOutcomeZone.HasValue) {
				return null;
			}

			switch (shotOutcomeZone) {
				case ShotOutcomeZone.GoalNetBottomCenter:
					return "bottom center";
				case ShotOutcomeZone.GoalNetBottomLeft:
					return "bottom left";
				case ShotOutcomeZone.GoalNetBottomRight:
					return "bottom right";
				case ShotOutcomeZone.GoalNetTopCenter:
					return "top";
				case ShotOutcomeZone.GoalNetTopLeft:
					return "top left";
				case ShotOutcomeZone.GoalNetTopRight:
					return "top right";
				case ShotOutcomeZone.OutLeft:
					return "out left";
				case ShotOutcomeZone.OutLeftTop:
					return "out top left";
				case ShotOutcomeZone.OutRight:
					return "out right";
				case ShotOutcomeZone.OutRightTop:
					return "out top right";
				case ShotOutcomeZone.OutTop:
					return "out top";
				case ShotOutcomeZone.WoodworkLeft:
					return "left woodwork";
				case ShotOutcomeZone.WoodworkTop:
					return "top woodwork";
				case ShotOutcomeZone.WoodworkRight:
					return "right woodwork";
			}

			throw new ArgumentOutOfRangeException(nameof(shotOutcomeZone), shotOutcomeZone, null);
		}


		/// <summary>
		/// Null WasSaved adds nothing. A save names the opponent goalkeeper active at the shot, or
		/// "Team save" for a team save. An unsaved shot adds "blocked" only when its outcome is
		/// Blocked.
		/// </summary>
		private string GetShotSaveText(Shot shot) {
			if (!shot.WasSaved.HasValue) {
				return null;
			}

			if (shot.WasSaved == true) {
				if (shot.IsTeamSave) {
					return "Team save";
				}

				var opponent = shot.TeamId.Opponent();
				// Asked per shot so a keeper substituted during the game is credited correctly.
				var gkId = playersOnPitchAggregator.GetActiveGoalKeeper(FixtureId, opponent, shot.Id);
				var gk = GetPlayer(opponent, gkId);

				if (gk == null) {
					return "saved by goal keeper";
				}

				return "saved by " + gk.FullNameStartingSurnameWithSeparator();
			}

			return shot.Outcome == ShotOutcome.Blocked ? "blocked" : null;
		}

		/// <summary>
		/// Foul free kicks become a foul play charged to the opponent of the kicking team; offside
		/// free kicks are charged to freeKick.TeamId itself; any other reason returns null and is
		/// dropped.
		/// </summary>
		private PlayBase Translate(FreeKick freeKick) {
			switch (freeKick.Reason) {
				case FreeKickReason.Foul:
					var foulCommittedTeam = GetTeam(freeKick.TeamId.Opponent());
					var foul = new Play() {
						Team = GetXmlTeamId(foulCommittedTeam),
						ActionType = ActionType.Foul,
						HomeAway = TranslateHomeAway(foulCommittedTeam.TeamAdvantage),
						Clock = freeKick.Time.ToXmlClockFormat()
					};

					var player = GetPlayer(freeKick.TeamId.Opponent(), freeKick.FoulCommittedPlayer);
					var messageText = player != null
						? "Foul on " + player.FullNameStartingSurnameWithSeparator() + "."
						: "Foul on " + foulCommittedTeam.Name + ".";
					foul.Text = messageText;
					return foul;

				case FreeKickReason.Offside:
					var offsidedTeam = GetTeam(freeKick.TeamId);
					var offsided = new Play() {
						ActionType = ActionType.Offside,
						Team = GetXmlTeamId(offsidedTeam),
						HomeAway = TranslateHomeAway(offsidedTeam.TeamAdvantage),
						Clock = freeKick.Time.ToXmlClockFormat(),
						Text = "Offside against " + offsidedTeam.Name + "."
					};
					return offsided;
			}

			return null;
		}

		/// <summary>
		/// Returns the goal play followed by a CurrentPlayScore, both using the score computed
		/// right after the goal. The goal play also carries those home and visitor scores.
		/// </summary>
		private PlayBase[] Translate(Goal goal) {
			var result = new List<PlayBase>();
			var inGameScore = scoreCalculator.GetInGameScoreAfterAction(FixtureId, goal.Id);
			var currentPlayScore = GetCurrentScoreMessage(inGameScore.TeamOneStats, inGameScore.TeamTwoStats);

			var scoringTeam = GetTeam(goal.PointForTeam());
			var scoringTeamId = GetXmlTeamId(scoringTeam);
			var goalPlay = new Play() {
				HomeTeamScore = currentPlayScore.HomeTeamScore,
				VisitorTeamScore = currentPlayScore.VisitorTeamScore,
				Clock = goal.Time.ToXmlClockFormat(),
				ActionType = ActionType.Goal,
				HomeAway = GetTeamHomeAway(goal.PointForTeam()),
				Team = scoringTeamId,
				Text = "GOAL by " + scoringTeamId
			};

			// Without an identified scorer the text reads "GOAL by CODE TEAM".
			var goalScorer = GetPlayer(goal.Scorer?.TeamId, goal.Scorer?.PlayerId);
			if (goalScorer != null) {
				goalPlay.Text += " " + goalScorer.FullNameStartingSurnameWithSeparator();
			}
			else {
				goalPlay.Text += " TEAM";
			}

			var goalAssist = GetPlayer(goal.Assist?.TeamId, goal.Assist?.PlayerId);
			if (goalAssist != null) {
				goalPlay.Text += " Assist by " + goalAssist.FullNameStartingSurnameWithSeparator();
				// The second assist is only looked up when a first assist was found.
				var goalSecondAssist = GetPlayer(goal.SecondAssist?.TeamId, goal.SecondAssist?.PlayerId);
				if (goalSecondAssist != null) {
					goalPlay.Text += " and " + goalSecondAssist.FullNameStartingSurnameWithSeparator();
				}
			}

			AddDotOnText(goalPlay);
			result.Add(goalPlay);
			result.Add(currentPlayScore);

			return result.ToArray();
		}

		/// <summary>
		/// Appends the terminating period; callers build the text without one and call this last.
		/// </summary>
		private void AddDotOnText(Play play) {
			play.Text += ".";
		}

		/// <summary>
		/// Reads the goalkeeper from players on pitch before the kick, taken from the team opposite
		/// the kicker. Example: "Shootout attempt by CODE name MADE [keeper].". Any outcome other
		/// than Goal, including none, is written as MISSED.
		/// </summary>
		private PlayBase Translate(PenaltyShootoutKick psoKick) {
			var team = GetTeam(psoKick.Team);
			var playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchBeforeAction(FixtureId, psoKick.Id);

			var goalieId = psoKick.Team.Opponent() == TeamId.TeamOne ? playersOnPitch.TeamOneGoalkeeper : playersOnPitch.TeamTwoGoalkeeper;
			var goalie = GetPlayer(psoKick.Team.Opponent(), goalieId);
			var playerTheKickTaker = GetPlayer(psoKick.Team, psoKick.PlayerId);

			var xmlTeamId = GetXmlTeamId(team);
			var pbpPlay = new Play {
				ActionType = ActionType.PenaltyShootout,
				Team = xmlTeamId,
				HomeAway = TranslateHomeAway(team.TeamAdvantage)
			};

			var pbpMessage = "Shootout attempt by " + xmlTeamId;

			if (playerTheKickTaker != null) {
				pbpMessage += " " + playerTheKickTaker.FullNameStartingSurnameWithSeparator();
			}
			pbpMessage += psoKick.Outcome == PenaltyOutcome.Goal ? " MADE" : " MISSED";
			if (goalie != null) {
				pbpMessage += " [" + goalie.FullNameStartingSurnameWithSeparator() + "]";
			}

			pbpPlay.Text = pbpMessage;
			AddDotOnText(pbpPlay);

			return pbpPlay;
		}


		/// <summary>
		/// Converts team-one/team-two scores to home/visitor. Example: team one away with scores 1
		/// and 2 gives Home 2, Visitor 1.
		/// </summary>
		private CurrentPlayScore GetCurrentScoreMessage(int teamOneScore, int teamTwoScore) {
			var teamOneIsHome = GetTeamHomeAway(TeamId.TeamOne) == HomeAway.Home;
			var score = new CurrentPlayScore() {
				HomeTeamScore = teamOneIsHome ? teamOneScore : teamTwoScore,
				VisitorTeamScore = teamOneIsHome ? teamTwoScore : teamOneScore
			};
			return score;
		}
		#endregion

		#region Status 
		/// <summary>
		/// The current period comes from the phase aggregator's current period id; the clock is the
		/// time loaded in GetGame.
		/// </summary>
		private Status GetStatus() {
			var status = new Status();
			var currentPhase = phaseAggregator.GetCurrentPeriod(FixtureId).Id;

			status.CurrentPeriod = currentPhase.GetPeriodNumber(Rules);
			status.GameClock = CurrentGameTime.ToXmlClockFormat();
			return status;
		}
		#endregion

		#region Officials
		private static Model.Official TranslateOfficial(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Official eventOfficial) {
			return new Model.Official() {
				Title = TranslateOfficialType(eventOfficial.Type),
				Name = eventOfficial.FullName()
			};
		}
		#endregion

		#region Teams
		/// <summary>
		/// Builds one team block: each roster player, then a trailing TEAM pseudo-player, plus line
		/// score and totals. The record string lists the competition record then the conference
		/// record, both updated for this game's result.
		/// </summary>
		private Model.Team GetTeamXmlModel(TeamId teamId) {
			var team = GetTeam(teamId);
			var players = GetGamePlayers(teamId);
			var teamStats = BoxStats.GetTeamBoxStats(teamId);
			var teamGoalKeepersIds = TeamsGoalKeepers.GetTeamValue(teamId);

			var teamPlayers = players.Select(p => GetPlayer(p, teamId, teamStats, teamGoalKeepersIds)).ToList();
			teamPlayers.Add(GetTeamPlayerElement(teamId, teamStats, team));

			var competitionRecord = GetUpdatedTeamCompetitionRecord(teamId, team);
			var conferenceRecord = GetUpdatedTeamConferenceRecord(teamId, team);

			return new Model.Team() {
				HomeAway = TranslateHomeAway(team.TeamAdvantage),
				TeamCode = GetXmlTeamCode(team.ExternalId),
				TeamId = GetXmlTeamId(team),
				Name = team.Name,
				Record = FormatRecord(competitionRecord, conferenceRecord),
				Players = teamPlayers.ToArray(),
				LineScore = GetTeamLineScore(teamId),
				Totals = GetTeamTotals(teamId, teamStats, teamGoalKeepersIds)
			};
		}

		/// <summary>
		/// Example: period scores 1 and 0 with 5 and 3 shots give Line "1,0", ShotLine "5,3", Score
		/// 1 and Shots 8; an added shootout entry contributes a 0 to each line.
		/// </summary>
		private LineScore GetTeamLineScore(TeamId teamId) {
			var periodStats = GetPeriodStatistics(teamId);

			// PeriodsCount includes the empty shootout entry when there is one.
			return new LineScore() {
				PeriodsCount = periodStats.Length,
				Line = string.Join(",", periodStats.Select(s => s.Score)),
				ShotLine = string.Join(",", periodStats.Select(s => s.Shots)),
				Score = periodStats.Sum(s => s.Score),
				Shots = periodStats.Sum(s => s.Shots),
				PeriodStatistics = periodStats
			};
		}

		private Totals GetTeamTotals(TeamId teamId, TeamBoxStats teamStats, int[] goaliesIds) {
			return new Totals() {
				ShotsSummary = TranslateShotsSummary(teamStats),
				PenaltiesSummary = TranslatePenaltiesSummary(teamStats),
				GoalsSummary = TranslateGoalsSummary(teamStats, teamId),
				Goalie = TranslateGoalieSummary(teamId, teamStats, goaliesIds),
				Misc = new Model.Misc() {
					TotalMinutesPlayed = teamStats.PlayersStats.Sum(p => p.PlayingMinutes)
				}				
			};
		}

		/// <summary>
		/// A period's score counts the team's own goals scored plus own goals credited in its
		/// favour. When there was a shootout, an all-zero entry with the shootout period number is
		/// appended.
		/// </summary>
		private PeriodStatistics[] GetPeriodStatistics(TeamId teamId) {
			var periodStatistics = BoxStatsByPeriod.Select(boxStatsByPeriod => new {boxStatsByPeriod, boxStats = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId)})
				.Select(a => new PeriodStatistics() {
					PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
					Score = a.boxStats.ScoredGoals + a.boxStats.OwnGoalsFor,
					Shots = a.boxStats.TotalShots,
					Saves = a.boxStats.SavedShots,
					Fouls = a.boxStats.FoulsCommitted,
					Corners = a.boxStats.Corners,
					Offsides = a.boxStats.Offsides
				}).ToList();

			if (phaseAggregator.HasPenaltyShootout(FixtureId)) {
				periodStatistics.Add(new PeriodStatistics() {
					PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules)
				});
			}

			return periodStatistics.ToArray();
		}

		/// <summary>
		/// Keeps the order of goaliesIds and drops ids that have no stats row.
		/// </summary>
		private static PlayerStats[] GetGoalKeepers(TeamBoxStats teamStats, IEnumerable<int> goaliesIds) {
			return goaliesIds.Select(id => teamStats.PlayersStats.FirstOrDefault(p => p.PlayerId == id)).Where(keeper => keeper != null).ToArray();
		}

		/// <summary>
		/// Counts successful scoring actions for the team after which the two sides are level.
		/// Example: trailing 0-1, a goal making it 1-1 counts, while one making it 2-1 does not.
		/// Each candidate costs one score calculation.
		/// </summary>
		private ScoringAction[] GetTyingGoals(TeamId teamId) {
			return PlayByPlayActions.OfType<ScoringAction>()
				.Where(s =>  s.IsSuccessful)
				.Where(s => s.PointForTeam() == teamId)
				.Select(s => new {s, inGameScore = scoreCalculator.GetInGameScoreAfterAction(FixtureId, s.Id)})
				.Where(s => s.inGameScore.TeamOneStats == s.inGameScore.TeamTwoStats)
				.Select(s => s.s).ToArray();
		}

		/// <summary>
		/// Totals the listed keepers' goals against, saves and shots faced. Minutes sum each
		/// keeper's game-clock time in goal, from play times computed at CurrentGameTime. Shootouts
		/// is 1 when the keepers' goals against sum to zero, else 0.
		/// </summary>
		private GoalieSummary TranslateGoalieSummary(TeamId teamId, TeamBoxStats teamStats, int[] goaliesIds) {
			var playersStats = GetGoalKeepers(teamStats, goaliesIds);
			var shootouts = playersStats.Sum(g => g.GoalsAgainst);
			var savesByPeriod = GetTeamGoaliesSavesByPeriod(teamId, goaliesIds);

			var minutes = playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, CurrentGameTime, null, teamId)
				.Where(t => goaliesIds.Contains(t.Key))
				.Aggregate(TimeSpan.Zero, (span, time) => span.Add(time.Value.GetTotalTimeAsGoalkeeper().GameClock));

			var summary = new GoalieSummary {
				MinutesAtGoalie = minutes.ToXmlClockFormat(),
				GoalsAllowed = playersStats.Sum(g => g.GoalsAgainst),
				Saves = playersStats.Sum(g => g.Saves),
				ShotsFaced = playersStats.Sum(g => g.ShotsFaced),
				SavesByPeriod = string.Join(",", savesByPeriod.Select(s => s.Saves)),
				Shootouts = shootouts == 0 ? 1 : 0,
				SavesByPeriods = savesByPeriod
			};

			return summary;
		}

		/// <summary>
		/// Sums saves of the given keepers per period from the per-period box stats, appending an
		/// entry without saves for the shootout when one was held.
		/// </summary>
		private SavesByPeriod[] GetTeamGoaliesSavesByPeriod(TeamId teamId, int[] goaliesIds) {
			var savesByPeriods = BoxStatsByPeriod.Select(boxStatsByPeriod => new {
					boxStatsByPeriod, saves = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId).PlayersStats.Where(p => p.PlayerId.In(goaliesIds)).Sum(p => p.Saves)
				}).Select(a => new SavesByPeriod {
					PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
					Saves = a.saves,
				}).ToList();

			if (phaseAggregator.HasPenaltyShootout(FixtureId)) {
				savesByPeriods.Add(new SavesByPeriod() {PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules)});
			}
			return savesByPeriods.ToArray();
		}

		/// <summary>
		/// Goals include own goals credited to the team, matching the line score.
		/// </summary>
		private static ShotsSummary TranslateShotsSummary(TeamBoxStats teamStats) {
			return new ShotsSummary {
				Goals = teamStats.ScoredGoals + teamStats.OwnGoalsFor,
				Assists = teamStats.Assists,
				TotalShots = teamStats.TotalShots,
				ShotsOnGoal = teamStats.ShotOnGoal,
				PenaltyShotGoals = teamStats.PenaltyGoals,
				PenaltyShotsAttempted = teamStats.PenaltyKicks,
			};
		}

		private GoalsSummary TranslateGoalsSummary(TeamBoxStats teamsStats, TeamId teamId) {
			var goalsSummary = new GoalsSummary {
				GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId ? 1 : 0,
				UnassistedGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Assist == null && s.SecondAssist == null),
				FirstGoals = FirstScoringAction?.PointForTeam() == teamId ? 1 : 0,
				OvertimeGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Phase.Type == PhaseType.ExtraTime),
				ShootoutGoals = PenaltyShootoutKicks.Count(p => p.Team == teamId && p.Outcome == PenaltyOutcome.Goal),
				GameTyingGoals = GetTyingGoals(teamId).Length,
				HatTricks = teamsStats.PlayersStats.Count(playersStat => playersStat.ScoredGoals >= 3)
			};

			return goalsSummary;
		}

		/// <summary>
		/// Penalties is simply yellow plus red cards.
		/// </summary>
		private static PenaltiesSummary TranslatePenaltiesSummary(TeamBoxStats teamStats) {
			return new PenaltiesSummary {
				YellowCards = teamStats.YellowCards,
				RedCards = teamStats.RedCards,
				Fouls = teamStats.FoulsCommitted,
				Penalties = teamStats.YellowCards + teamStats.RedCards
			};
		}

		/// <summary>
		/// The pseudo-player carries what belongs to no roster player: staff cards, fouls without a
		/// named player, own goals for the team and own-goal goal stats.
		/// </summary>
		private Model.Player GetTeamPlayerElement(TeamId teamId, TeamBoxStats teamBoxStats, Team gameTeam) {
			var player = new Model.Player() {
				ShirtNumber = "TM",
				Name = "TEAM",
				CheckName = "TEAM",
				GamesPlayed = 1,
				Position = PlayingPosition.None,
				PenaltiesSummary = GetPenaltiesSummaryForTeamPlayerElement(teamId, gameTeam),
				ShotsSummary = GetShotSummaryForTeamPlayerElement(teamBoxStats),
				GoalsSummary = GetGoalSummaryForTeamPlayerElement(teamId),
				Misc = new Model.Misc()
			};

			return player;
		}

		/// <summary>
		/// Cards count only bookings whose member id is one of the team's staff ids; bookings with
		/// no member id are not counted.
		/// </summary>
		private PenaltiesSummary GetPenaltiesSummaryForTeamPlayerElement(TeamId teamId, Team gameTeam) {
			var staffIds = gameTeam.Staff.Select(s => s.Id).ToArray();
			var redCards = CountCardsForStaff(staffIds, teamId, CardType.Red);
			var yellowCards = CountCardsForStaff(staffIds, teamId, CardType.Yellow);

			var foulsWithoutTeamMembers = CountFoulsWithoutTeamMembers(teamId);
			return new PenaltiesSummary {
				Fouls = foulsWithoutTeamMembers,
				YellowCards = yellowCards,
				RedCards = redCards,
				Penalties = redCards + yellowCards
			};
		}

		private int CountCardsForStaff(int[] staff, TeamId teamId, CardType cardType) {
			return PlayByPlayActions.Count(s => s is Booking card &&
			                                    card.TeamId == teamId &&
			                                    card.CardType == cardType && card.TeamMemberId != null &&
			                                    card.TeamMemberId.Value.In(staff));
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, the filter has two alternatives: penalties
		/// conceded by this team with a foul and no committer id, or foul free kicks awarded to the
		/// opponent with no fouling player.
		/// </summary>
		private int CountFoulsWithoutTeamMembers(TeamId teamId) {
			return PlayByPlayActions.Count(s => s is Penalty penalty && penalty.FoulCommitted
			                                                         && penalty.PenaltyAwardedTeam == teamId.Opponent()
			                                                         && (penalty.FoulCommitterId == null) ||
			                                    s is FreeKick freeKick && freeKick.Reason == FreeKickReason.Foul
			                                                           && freeKick.TeamId == teamId.Opponent()
			                                                           && freeKick.FoulCommittedPlayer == null);
		}

		/// <summary>
		/// Credits the team's own goals for to this element; shots stay at zero.
		/// </summary>
		private static ShotsSummary GetShotSummaryForTeamPlayerElement(TeamBoxStats teamBoxStats) {
			return new ShotsSummary {
				Goals = teamBoxStats.OwnGoalsFor,
				TotalShots = 0,
				ShotsOnGoal = 0
			};
		}

		/// <summary>
		/// Mirrors the team goals summary but keeps only own goals, so they are not attributed to
		/// any roster player.
		/// </summary>
		private GoalsSummary GetGoalSummaryForTeamPlayerElement(TeamId teamId) {
			var goalsSummary = new GoalsSummary {
				GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId && WinningScoringAction.IsOwnGoal() ? 1 : 0,
				UnassistedGoals = ScoringActions.Count(s => s.PointForTeam() == teamId  && s.IsOwnGoal() && s.Assist == null && s.SecondAssist == null),
				FirstGoals = FirstScoringAction?.PointForTeam() == teamId && FirstScoringAction.IsOwnGoal() ? 1 : 0,
				OvertimeGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.IsOwnGoal() && s.Phase.Type == PhaseType.ExtraTime),
				GameTyingGoals = GetTyingGoals(teamId).Count(g => g.IsOwnGoal())
			};
			return goalsSummary;
		}
		#endregion

		#region Players
		/// <summary>
		/// Builds one roster player's row; playerStats is null when the player has no stats row,
		/// and every summary then falls back to zeros.
		/// </summary>
		private Model.Player GetPlayer(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player gamePlayer, TeamId teamId,
			TeamBoxStats teamStats, int[] goaliesIds) {
			var playerStats = teamStats.PlayersStats.FirstOrDefault(p => p.PlayerId == gamePlayer.Id);
			var player = new Model.Player {
				ShirtNumber = gamePlayer.Number,
				Name = gamePlayer.FullNameStartingSurnameWithSeparator(),
				CheckName = gamePlayer.CheckName()
			};

			player.GamesStarted = gamePlayer.IsStarter ? 1 : 0;
			// A null playerStats makes the lifted comparison false, so only starters count as
			// having played then.
			player.GamesPlayed = (gamePlayer.IsStarter || playerStats?.PlayingMinutes > 0) ? 1 : 0;
			player.Position = gamePlayer.Position.ToAltavanPosition();
			player.ShotsSummary = TranslatePlayerShotsSummary(playerStats);
			player.GoalsSummary = TranslatePlayerGoalsSummary(playerStats, gamePlayer.Id, teamId);
			player.PenaltiesSummary = TranslatePlayerPenaltiesSummary(playerStats);
			// Goalie stats are attached only to players listed as goalkeepers who played; others
			// get null.
			player.GoalieStats = gamePlayer.Id.In(goaliesIds) ? TranslatePlayerGoalieStats(gamePlayer, playerStats, teamId) : null;
			player.Misc = new Model.Misc() {
				TotalMinutesPlayed = playerStats?.PlayingMinutes ?? 0
			};
			return player;
		}

		/// <summary>
		/// GamesPlayedAsGoalie is always 1. Minutes come from this player's goalkeeper game-clock
		/// time at CurrentGameTime, and the win/loss/tie fields are filled afterwards.
		/// </summary>
		private PlayerGoalieStats TranslatePlayerGoalieStats(QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player gamePlayer, PlayerStats playerStats, TeamId teamId) {
			var goalKeeperSavesByPeriod = GetPlayerSavesByPeriod(teamId, gamePlayer.Id);
			var goaliesPlayTime = playTimeCalculator.CalculatePlayersPlayTimes(FixtureId, CurrentGameTime, null, teamId)
				.FirstOrDefault(t => t.Key == gamePlayer.Id);
			var goalieSummary = new PlayerGoalieStats {
				GamesStarted = gamePlayer.IsStarter ? 1 : 0,
				GoalsAllowed = playerStats?.GoalsAgainst ?? 0,
				Minutes = goaliesPlayTime.Value.GetTotalTimeAsGoalkeeper().GameClock.ToXmlClockFormat(),
				Saves = playerStats?.Saves ?? 0,
				ShotsFaced = playerStats?.ShotsFaced ?? 0,
				SavesByPeriod = string.Join(",", goalKeeperSavesByPeriod.Select(s => s.Saves)),
				SavesByPeriods = goalKeeperSavesByPeriod,
				GamesPlayedAsGoalie = 1
			};
			AddGoaliesWinLossTie(goalieSummary, gamePlayer.Id, teamId);
			return goalieSummary;
		}

		/// <summary>
		/// Missing stats in a period count as 0 saves; a shootout adds an entry without saves,
		/// keeping the list aligned with the team line score.
		/// </summary>
		private SavesByPeriod[] GetPlayerSavesByPeriod(TeamId teamId, int playerId) {
			var savesByPeriod = BoxStatsByPeriod.Select(boxStatsByPeriod => new {
					boxStatsByPeriod,
					saves = boxStatsByPeriod.BoxStats.GetTeamBoxStats(teamId).PlayersStats.FirstOrDefault(p => p.PlayerId == playerId)?.Saves ?? 0
				}).Select(a => new SavesByPeriod {
					PeriodNumber = a.boxStatsByPeriod.Phase.GetPeriodNumber(Rules),
					Saves = a.saves
				})
				.ToList();

			if (phaseAggregator.HasPenaltyShootout(FixtureId)) {
				savesByPeriod.Add(new SavesByPeriod() {
					PeriodNumber = new Phase(1, PhaseType.Shootout).GetPeriodNumber(Rules),
				});
			}
			return savesByPeriod.ToArray();
		}

		/// <summary>
		/// With no winning goal every goalie gets a tie. Otherwise only the team's goalkeeper on
		/// the pitch just before the winning goal gets a win or a loss; other keepers keep all
		/// three fields unset.
		/// </summary>
		private void AddGoaliesWinLossTie(PlayerGoalieStats playerGoalieStats, int playerId, TeamId teamId) {
			if (WinningScoringAction == null) {
				playerGoalieStats.Tie = "0-0-1";
				return;
			}
			var goaliesBeforeWinningGoal = playersOnPitchAggregator.GetPlayersOnPitchBeforeAction(FixtureId, WinningScoringAction.Id);

			var teamGoalkeeper = goaliesBeforeWinningGoal.GetTeamGoalkeeper(teamId);
			if (teamGoalkeeper != playerId) {
				return;
			}

			if (WinningScoringAction.PointForTeam() == teamId) {
				playerGoalieStats.Win = "1-0-0";
			}
			else {
				playerGoalieStats.Loss = "0-1-0";
			}
		}

		/// <summary>
		/// Penalties equals yellow plus red cards, both 0 without stats.
		/// </summary>
		private static PenaltiesSummary TranslatePlayerPenaltiesSummary(PlayerStats playerStats) {
			var redCards = playerStats?.RedCards ?? 0;
			var yellowCards = playerStats?.YellowCards ?? 0;
			var playerPenaltiesSummary = new PenaltiesSummary {
				Fouls = playerStats?.FoulsCommitted ?? 0,
				YellowCards = yellowCards,
				RedCards = redCards,
				Penalties = redCards + yellowCards
			};

			return playerPenaltiesSummary;
		}

		/// <summary>
		/// Each count requires both the scoring team and the scorer id to match, so an own goal
		/// scored by this player for the opponent is not counted here.
		/// </summary>
		private GoalsSummary TranslatePlayerGoalsSummary(PlayerStats playerStats, int playerId, TeamId teamId) {
			var playerGoalsSummary = new GoalsSummary {
				FirstGoals = FirstScoringAction?.PointForTeam() == teamId && FirstScoringAction.Scorer?.PlayerId == playerId ? 1 : 0,
				GameWinningGoals = WinningScoringAction?.PointForTeam() == teamId && WinningScoringAction.Scorer?.PlayerId == playerId ? 1 : 0,
				UnassistedGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Scorer?.PlayerId == playerId &&
				                                            s.Assist == null && s.SecondAssist == null),
				OvertimeGoals = ScoringActions.Count(s => s.PointForTeam() == teamId && s.Scorer?.PlayerId == playerId && s.Phase.Type == PhaseType.ExtraTime),
				ShootoutGoals = PenaltyShootoutKicks.Count(p => p.Team == teamId && p.PlayerId == playerId && p.Outcome == PenaltyOutcome.Goal),
				HatTricks = playerStats?.ScoredGoals >= 3 ? 1 : 0,
				GameTyingGoals = GetTyingGoals(teamId).Count(g => g.Scorer?.PlayerId == playerId)
			};

			return playerGoalsSummary;
		}

		private static ShotsSummary TranslatePlayerShotsSummary(PlayerStats playerStats) {
			var playerShotsSummary = new ShotsSummary {
				Goals = playerStats?.ScoredGoals ?? 0,
				Assists = playerStats?.Assists ?? 0,
				TotalShots = playerStats?.TotalShots ?? 0,
				ShotsOnGoal = playerStats?.ShotOnGoal ?? 0,
				PenaltyShotGoals = playerStats?.PenaltyGoals ?? 0,
				PenaltyShotsAttempted = playerStats?.PenaltyKicks ?? 0
			};
			return playerShotsSummary;
		}

		/// <summary>
		/// Starts with each starting goalkeeper at period 1, "00:00", team one first. It then adds
		/// one entry for each substitution whose outgoing player was that team's goalkeeper just
		/// before it, recording the incoming player at the substitution's period and clock.
		/// </summary>
		private GoalieChange[] GetGoalieChanges() {
			var starters = playersOnPitchAggregator.GetStarters(FixtureId);
			var teamOneGoalieInGame = GetGoalieChange(starters.TeamOneGoalkeeper, TeamId.TeamOne, 1, "00:00");
			var teamTwoGoalieInGame = GetGoalieChange(starters.TeamTwoGoalkeeper, TeamId.TeamTwo, 1, "00:00");

			var goalieChanges = new List<GoalieChange> {teamOneGoalieInGame, teamTwoGoalieInGame};
			goalieChanges.AddRange(pbpCalculator.GetSubstitutions(FixtureId)
				.Select(substitution => new {
					substitution, playersOnPitch = playersOnPitchAggregator.GetPlayersOnPitchBeforeAction(FixtureId, substitution.Id)
				}).Where(a => a.playersOnPitch.GetTeamGoalkeeper(a.substitution.TeamId) == a.substitution.OutPlayerId)
				.Select(a => GetGoalieChange(a.substitution.InPlayerId, a.substitution.TeamId, a.substitution.Phase.GetPeriodNumber(Rules), a.substitution.Time.ToXmlClockFormat())
				)
			);

			return goalieChanges.ToArray();
		}

		/// <summary>
		/// Unknown or missing players give empty shirt number and name, but the change entry is
		/// still produced.
		/// </summary>
		private GoalieChange GetGoalieChange(int? playerId, TeamId teamId, int period, string time) {
			var goalieTeamOne = GetPlayer(teamId, playerId);
			var goalieInTeamOne = new GoalieChange {
				HomeAway = GetTeamHomeAway(teamId),
				TeamId = GetXmlTeamId(GetTeam(teamId)),
				Period = period,
				Time = time,
				ShirtNumber = goalieTeamOne?.Number ?? string.Empty,
				FullName = goalieTeamOne?.FullNameStartingSurnameWithSeparator() ?? string.Empty,
			};
			return goalieInTeamOne;
		}
		#endregion

		#region Translations
		/// <summary>
		/// A null value maps to No.
		/// </summary>
		private static YesNo TranslateYesNo(bool? value) {
			return value.HasValue && value.Value ? YesNo.Yes : YesNo.No;
		}

		/// <summary>
		/// Maps weather values one to one; any unlisted value throws.
		/// </summary>
		private static Model.WeatherCondition Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition weather) {
			switch (weather) {
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.None:
					return Model.WeatherCondition.None;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Normal:
					return Model.WeatherCondition.Normal;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Sun:
					return Model.WeatherCondition.Sun;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Clouds:
					return Model.WeatherCondition.Clouds;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Rain:
					return Model.WeatherCondition.Rain;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Snow:
					return Model.WeatherCondition.Snow;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Fog:
					return Model.WeatherCondition.Fog;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Roof:
					return Model.WeatherCondition.Roof;
				case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition.Night:
					return Model.WeatherCondition.Night;
				default:
					throw new ArgumentOutOfRangeException(nameof(weather), weather, null);
			}
		}

		/// <summary>
		/// Only Home and Away are accepted; any other advantage value throws.
		/// </summary>
		private static HomeAway TranslateHomeAway(TeamAdvantage teamAdvantage) {
			switch (teamAdvantage) {
				case TeamAdvantage.Home:
					return HomeAway.Home;
				case TeamAdvantage.Away:
					return HomeAway.Away;
			}
			throw new ArgumentOutOfRangeException(nameof(teamAdvantage), teamAdvantage, null);
		}

		private static string TranslateOfficialType(OfficialType officialType) {
			switch (officialType) {
				case OfficialType.Referee:
					return "Referee";
				// Both assistant referees are shown with the same title.
				case OfficialType.AssistantReferee1:
				case OfficialType.AssistantReferee2:
					return "Asst. Referee";
				case OfficialType.AlternateOfficial:
					return "Alt. Official";
				case OfficialType.MatchCommissioner:
					return "Game Commissioner";
			}

			throw new ArgumentOutOfRangeException(nameof(officialType), officialType, null);
		}

		/// <summary>
		/// Picks the first usable id: a non-blank ExternalId, then a non-zero MatchId, then a
		/// non-zero Number; when all are empty it returns null.
		/// </summary>
		private static string GetGameId(GameDetails gameDetails) {
			if (!string.IsNullOrWhiteSpace(gameDetails.ExternalId)) {
				return gameDetails.ExternalId;
			}

			if (gameDetails.MatchId != 0) {
				return gameDetails.MatchId.ToString();
			}

			if (gameDetails.Number == 0) {
				return null;
			}

			return gameDetails.Number.ToString();
		}

		/// <summary>
		/// Prefers the long team code, falls back to the short one when the long one is blank, and
		/// gives an empty string for a null team.
		/// </summary>
		private static string GetXmlTeamId(Team team) {
			if (team == null) {
				return string.Empty;
			}
			if (string.IsNullOrWhiteSpace(team.LongTeamCode)) {
				return team.ShortTeamCode;
			}

			return team.LongTeamCode;
		}

		/// <summary>
		/// Keeps only the first run of digits in the external id; for example "T-0456x12" gives
		/// "0456". No digits or a blank id give an empty string.
		/// </summary>
		private static string GetXmlTeamCode(string externalId) {
			string xmlTeamCode = string.Empty;
			if (!string.IsNullOrWhiteSpace(externalId)) {
				var regex = System.Text.RegularExpressions.Regex.Match(externalId, @"\d+");
				if (regex.Success) {
					xmlTeamCode = regex.ToString();
				}
			}

			return xmlTeamCode;
		}

		/// <summary>
		/// The conference record changes only when IsConferenceGame is true; false or null returns
		/// the stored record or zero.
		/// </summary>
		private TeamRecord GetUpdatedTeamConferenceRecord(TeamId teamId, Team team) {
			var record = team.ConferenceRecord ?? TeamRecord.Zero;

			if (GameDetails.IsConferenceGame != true) {
				return record;
			}

			return UpdateTeamRecord(teamId, record);
		}

		private TeamRecord GetUpdatedTeamCompetitionRecord(TeamId teamId, Team team) {
			var record = team.CompetitionRecord ?? TeamRecord.Zero;
			return UpdateTeamRecord(teamId, record);
		}

		/// <summary>
		/// The record is left unchanged until the game has ended and unless it was abandoned. After
		/// that, no winner adds a tie and a winner adds a win to its team and a loss to the other.
		/// </summary>
		private TeamRecord UpdateTeamRecord(TeamId teamId, TeamRecord record) {
			if (!phaseAggregator.IsGameEnded(FixtureId) || phaseAggregator.IsGameAbandoned(FixtureId)) {
				return record;
			}

			if (WinningTeamId == TeamId.None) {
				return record.IncreaseTies();
			}

			if (WinningTeamId != teamId) {
				return record.IncreaseLosses();
			}

			return record.IncreaseWins();
		}

		private static string FormatRecord(TeamRecord competitionStatistics, TeamRecord conferenceStatistics) {
			return competitionStatistics.ToAltavanFormat() + ", " + conferenceStatistics.ToAltavanFormat();
		}

		/// <summary>
		/// TeamId.None maps to null, which GetXmlTeamId turns into an empty code.
		/// </summary>
		private Team GetTeam(TeamId teamId) {
			switch (teamId) {
				case TeamId.TeamOne:
					return TeamOne;
				case TeamId.TeamTwo:
					return TeamTwo;
				case TeamId.None:
					return null;
				default:
					throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
			}
		}

		/// <summary>
		/// Decides which team is home or away from team one's advantage alone; team two is assumed
		/// to be the other side.
		/// </summary>
		private Team GetTeam(HomeAway teamId) {
			switch (teamId) {
				case HomeAway.Home:
					return TranslateHomeAway(TeamOne.TeamAdvantage) == HomeAway.Home ? TeamOne : TeamTwo;
				case HomeAway.Away:
					return TranslateHomeAway(TeamOne.TeamAdvantage) == HomeAway.Away ? TeamOne : TeamTwo;
				default:
					throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
			}
		}

		private Player[] GetGamePlayers(TeamId teamId) {
			switch (teamId) {
				case TeamId.TeamOne:
					return TeamOnePlayers;
				case TeamId.TeamTwo:
					return TeamTwoPlayers;
				default:
					throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
			}
		}

		/// <summary>
		/// Returns null when either id is missing or no roster player has the id; a TeamId of None
		/// still reaches GetGamePlayers and throws.
		/// </summary>
		private Player GetPlayer(TeamId? teamId, int? playerId) {
			if (!playerId.HasValue || !teamId.HasValue) {
				return null;
			}
			return GetGamePlayers(teamId.Value).FirstOrDefault(p => p.Id == playerId);
		}

		/// <summary>
		/// Uses the shootout score when a shootout was held, otherwise the in-game score.
		/// GetTeamWithHigherStats decides the result, and WinningTeamId treats None as a tie.
		/// </summary>
		private TeamId GetWinningTeam() {
			var score = phaseAggregator.HasPenaltyShootout(FixtureId)
				? scoreCalculator.GetPenaltyShootoutScore(FixtureId)
				: scoreCalculator.GetInGameScore(FixtureId);
			return score.GetTeamWithHigherStats();
		}

		/// <summary>
		/// Queries the setup aggregator's home team on every call; any id other than the home team,
		/// including None, is reported as Away.
		/// </summary>
		private HomeAway GetTeamHomeAway(TeamId teamId) {
			var homeTeamId = gameSetup.GetHomeTeamId(FixtureId);
			return teamId == homeTeamId ? HomeAway.Home : HomeAway.Away;
		}
		#endregion
	}
}
