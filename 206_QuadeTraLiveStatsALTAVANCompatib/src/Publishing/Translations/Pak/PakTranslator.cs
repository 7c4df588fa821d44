/*
 * Builds a binary game file for one fixture from setup, box score, score, play-by-play, goalkeeper
 * and play-time data, which it gathers from injected aggregators into one GameContext and
 * serialises with a BytesWriter. Translate creates the context once and renders the game section
 * as a fixed sequence of tagged blocks. It renders play-by-play through a separate translator,
 * adds a comments section, and puts a header holding the three section lengths in front of them.
 * Every block is written by position, with no offsets or delimiters, so the order of the write
 * calls and the widths passed to them define the layout. Away data comes before home data in most
 * blocks; the goalkeeper block puts home first.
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
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions;
using PlayingPosition = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.PlayingPosition;
using static System.Linq.Enumerable;
using WeatherCondition = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.WeatherCondition;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Translations.Pak
{
	/// <summary>
	/// Holds no per-fixture state of its own: each Translate call builds a fresh GameContext from
	/// the injected dependencies.
	/// </summary>
	public class PakTranslator
	{
		/// <summary>
		/// Every dependency is forwarded to GameContext. gameSetup, scoreCalculator and
		/// playersOnPitchAggregator are also queried directly by the rules, details, scoring and
		/// goalkeeper blocks.
		/// </summary>
		private readonly ActionLogAggregator actionLog;

		private readonly PhaseAggregator phaseAggregator;

		private readonly BoxStatsCalculator boxStatsCalculator;

		private readonly PlayByPlayCalculator pbpCalculator;

		private readonly GameSetupAggregator gameSetup;

		private readonly ScoreCalculator scoreCalculator;

		private readonly PlayersOnPitchAggregator playersOnPitchAggregator;

		private readonly PlayerPlayTimeCalculator playTimeCalculator;

		/// <summary>
		/// Arguments are stored as given, with no null checks.
		/// </summary>
		public PakTranslator(
			ActionLogAggregator actionLog,
			PhaseAggregator phaseAggregator,
			BoxStatsCalculator boxStatsCalculator,
			PlayByPlayCalculator pbpCalculator,
			GameSetupAggregator gameSetup,
			ScoreCalculator scoreCalculator,
			PlayersOnPitchAggregator playersOnPitchAggregator,
			PlayerPlayTimeCalculator playTimeCalculator
		)
		{
			this.actionLog = actionLog;
			this.phaseAggregator = phaseAggregator;
			this.boxStatsCalculator = boxStatsCalculator;
			this.pbpCalculator = pbpCalculator;
			this.gameSetup = gameSetup;
			this.scoreCalculator = scoreCalculator;
			this.playersOnPitchAggregator = playersOnPitchAggregator;
			this.playTimeCalculator = playTimeCalculator;
		}

		/// <summary>
		/// Builds the three sections independently and combines them only at the end, so an
		/// exception in any section propagates and no bytes are returned.
		/// </summary>
		public byte[] Translate(string fixtureId)
		{
			// The same context object feeds both the game section and the play-by-play translator.
			GameContext gameContext = this.CreateGameContextForFixture(fixtureId);

			byte[] gameSectionBytes = this.GetGameSectionBytes(gameContext);
			byte[] playByPlayBytes = PakTranslator.GetPlayByPlayBytes(gameContext);
			// The comments section carries no game data.
			byte[] gameCommentsBytes = PakTranslator.GetGameCommentBytes();

			// Argument order must match the header, which records the lengths in game,
			// play-by-play, comments order.
			byte[] spkContent = PakTranslator.ComposeBytesIntoSpk(gameSectionBytes, playByPlayBytes, gameCommentsBytes);
			return spkContent;
		}

		/// <summary>
		/// The game section has no index. Each block simply follows the previous one, so adding,
		/// removing or reordering a call here shifts every later byte of the section.
		/// </summary>
		private byte[] GetGameSectionBytes(GameContext gameContext)
		{
			using BytesWriter bytesWriter = new BytesWriter();
			// The version is written as text rather than as a binary number.
			PakTranslator.WriteVersion(1, bytesWriter);
			this.WriteRulesSection(gameContext, bytesWriter);
			this.WriteGameDetailsSection(gameContext, bytesWriter);
			PakTranslator.WriteLineScoreSection(gameContext, bytesWriter);
			PakTranslator.WriteTeamsStatsSection(gameContext, bytesWriter);
			// Goalkeeper block; it needs playersOnPitchAggregator, hence the instance call.
			this.WriteGinsSection(gameContext, bytesWriter);
			this.WriteScoringSection(gameContext, bytesWriter);
			// Written identically for every fixture, whatever the result.
			PakTranslator.WriteGameResultSection(bytesWriter);
			PakTranslator.WriteBookingsSection(gameContext, bytesWriter);
			PakTranslator.WriteAwayStatsSection(gameContext, bytesWriter);
			PakTranslator.WriteHomeStatsSection(gameContext, bytesWriter);
			PakTranslator.WriteAwayStartersSection(gameContext, bytesWriter);
			PakTranslator.WriteHomeStartersSection(gameContext, bytesWriter);
			// Always written: a game without a shootout still gets the tag, a count of 1 and no
			// kick records.
			PakTranslator.WriteSoResult(gameContext, bytesWriter);

			return bytesWriter.GetBytes();
		}

		/// <summary>
		/// Produces only four line breaks. The resulting length still goes into the header, so the
		/// comments length field is never zero.
		/// </summary>
		private static byte[] GetGameCommentBytes()
		{
			using BytesWriter bytesWriter = new BytesWriter();
			bytesWriter.WriteCrlf(4);
			return bytesWriter.GetBytes();
		}

		private static byte[] GetPlayByPlayBytes(GameContext gameContext)
		{
			// The play-by-play length is whatever this translator returns; it has no fixed size.
			PakPlayByPlayTranslator playByPlayTranslator = new PakPlayByPlayTranslator(gameContext);
			return playByPlayTranslator.Translate();
		}

		/// <summary>
		/// The header is 32 bytes: two int lengths, a four-byte gap, a third int length, then 16
		/// reserved bytes. The sections follow back to back. Example: a 5000-byte game section and
		/// a 1200-byte play-by-play place play-by-play at 0x20 + 5000 and comments at 0x20 + 6200.
		/// </summary>
		private static byte[] ComposeBytesIntoSpk(byte[] gameSectionBytes, byte[] playByPlayBytes, byte[] gameCommentsBytes)
		{
			using BytesWriter bytesWriter = new BytesWriter();

			bytesWriter.WriteAsInt(gameSectionBytes.Length); /* x0 - x3: Length of game section text */
			bytesWriter.WriteAsInt(playByPlayBytes.Length); /* x4 - x7: Length of play by play section text */
			// The gap keeps the comments length at offset 0xC, so each header field sits at a
			// fixed position.
			bytesWriter.WriteEmpty(4); /* x8 - xB */
			bytesWriter.WriteAsInt(gameCommentsBytes.Length); /* xC - xF Length of game comments section text */
			bytesWriter.WriteEmpty(16); /* x10 - x1F: Reserved, always nulls */
			bytesWriter.WriteBytes(gameSectionBytes); /* x20...: Section game data text */
			bytesWriter.WriteBytes(playByPlayBytes); /* ...x20+n: Section play-by-play data text */
			bytesWriter.WriteBytes(gameCommentsBytes); /* ...x20+m: Game comments text */

			return bytesWriter.GetBytes();
		}

		/// <summary>
		/// The text has no fixed width, so its length depends on how many digits versionNumber has.
		/// </summary>
		private static void WriteVersion(int versionNumber, BytesWriter bytesWriter)
		{
			/* x00 - x08 */
			bytesWriter.WriteString($"VERSION {versionNumber}");
		}

		/// <summary>
		/// Writes the period structure: number of halves, regular half length and extra-time half
		/// length. Both lengths come from TimeSpan.TotalMinutes, and fixed zero and space padding
		/// keeps the block at one length.
		/// </summary>
		private void WriteRulesSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("RULECTRL");

			/* x08 - x0A */
			Rules gameRules = gameSetup.GetGameRules(gameContext.FixtureId);
			// Rules are read from gameSetup directly rather than through the context.
			bytesWriter.WriteAsShort(gameRules.NumberOfHalves);

			/* x0B - x11 */
			bytesWriter.WriteAsShort(gameRules.HalfLength.TotalMinutes);
			// Eight zero bytes separate the regular and extra-time lengths.
			bytesWriter.WriteEmpty(8);

			/* x12 - x31 */
			bytesWriter.WriteAsShort(gameRules.ExtraTimeHalfLength.TotalMinutes);
			// A blank 39-space text field plus one terminator; no rule value is written here.
			bytesWriter.WriteString(string.Empty, 39, ' ');
			bytesWriter.WriteEmpty();
		}

		/// <summary>
		/// Writes team ids, names, season records, event counts, venue-local date and times, place,
		/// weather, officials, attendance and two flags. The scoring, booking and shootout counts
		/// here are the raw array lengths, while the later SCORING, PENALTY and SORESULT blocks
		/// write length plus one.
		/// </summary>
		private void WriteGameDetailsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			// Game details come directly from gameSetup; the counts below come from the context.
			GameDetails gameDetails = gameSetup.GetGameDetails(gameContext.FixtureId);

			/* x00 - x07 */
			bytesWriter.WriteString("GAMECTRL");

			/* x08 - x18 */
			WriteTeamIdAndName(gameContext.AwayTeamId, gameContext, bytesWriter);

			/* x19 - x29 */
			WriteTeamIdAndName(gameContext.HomeTeamId, gameContext, bytesWriter);

			/* x2A - x38 */
			WriteTeamRecords(gameContext.AwayTeamId, gameContext, bytesWriter);

			/* x39 - x47 */
			WriteTeamRecords(gameContext.HomeTeamId, gameContext, bytesWriter);

			/* x48 - x5B */
			bytesWriter.WriteString(string.Empty, 20, ' ');
			// Each space-padded text field in this block is followed by one WriteEmpty terminator,
			// and the same pattern repeats for every string field.
			bytesWriter.WriteEmpty();

			/* x5C - x6F */
			bytesWriter.WriteString(string.Empty, 20, ' ');
			bytesWriter.WriteEmpty();

			/* x70 - x71 */
			bytesWriter.WriteEmpty(2);

			/* x72 - x73 */
			bytesWriter.WriteAsShort(gameContext.ScoringActions.Length);

			/* x74 - x77 */
			bytesWriter.WriteEmpty(4);

			/* x78 - x79 */
			bytesWriter.WriteAsShort(gameContext.Bookings.Length);

			/* x7A - x7D */
			bytesWriter.WriteEmpty(4);

			/* x7E - x7F */
			bytesWriter.WriteAsShort(gameContext.GetNumberOfPhasesPlayedExcludingShootout());

			/* x80 - x83 */
			bytesWriter.WriteEmpty(4);

			/* x84 - x85 */
			bytesWriter.WriteEmpty(2);

			/* x86 - x87 */
			bytesWriter.WriteEmpty(2);

			/* x88 - x89 */
			bytesWriter.WriteEmpty(2);

			/* x8A - xB3 */
			bytesWriter.WriteString(string.Empty, 42, ' ');

			// Adds the venue's offset to the scheduled time, so the value is venue-local despite
			// the Utc suffix. The date below and the start time at xE8 both use it.
			var localGameStarTimeUtc = gameDetails.ScheduledOn + gameDetails.TimeZoneOffsetFromUtc;

			/* xB4 - xBF */
			bytesWriter.WriteString(localGameStarTimeUtc.ToPakDateFormat(), 12, ' ');
			// Terminator after the 12-character date field.
			bytesWriter.WriteEmpty();

			// Joins city and country with ", " when both are present; otherwise it uses whichever
			// one is present. Example: City "A" and Country "B" give "A, B", and City "A" with an
			// empty Country gives "A". With both missing, the result is an empty Country or,
			// through the ??, an empty string, never null.
			string cityAndCountry = (string.IsNullOrEmpty(gameDetails.City) ? gameDetails.Country :
				(string.IsNullOrEmpty(gameDetails.Country) ? gameDetails.City : $"{gameDetails.City}, {gameDetails.Country}")) ?? string.Empty;

			/* xC0 - xD3 */
			bytesWriter.WriteString(cityAndCountry, 20, ' ');
			// Terminator after the place field.
			bytesWriter.WriteEmpty();

			/* xD4 - xE7 */
			bytesWriter.WriteString(gameDetails.Venue ?? string.Empty, 20, ' ');
			// A null venue is written as a blank field.
			bytesWriter.WriteEmpty();

			/* xE8 - xEF */
			bytesWriter.WriteString(localGameStarTimeUtc.ToPakTimeFormat(), 8, ' ');
			bytesWriter.WriteEmpty();

			// GameFinishTimeUtc is nullable. Adding a TimeSpan to null yields null, so with no
			// known finish time the end time stays blank and the duration is zero.
			var localGameEndTimeUtc = gameContext.GameFinishTimeUtc + gameDetails.TimeZoneOffsetFromUtc;

			/* xF0 - xF7 */
			bytesWriter.WriteString(
				localGameEndTimeUtc != null ? localGameEndTimeUtc.Value.ToPakTimeFormat() : string.Empty, 8, ' ');
			bytesWriter.WriteEmpty();

			// Both ends carry the same offset, so it cancels and the duration equals finish minus
			// scheduled start. Example: local 15:00 to 16:52 gives 1 hour 52 minutes, which is
			// passed to ToPakHoursMinutesFormat.
			TimeSpan gameDuration = localGameEndTimeUtc != null ? localGameEndTimeUtc.Value - localGameStarTimeUtc : TimeSpan.Zero;
			/* xF8 - xFF */
			bytesWriter.WriteString(gameDuration.ToPakHoursMinutesFormat(), 8, ' ');
			// The next two 8-character fields are always blank.
			bytesWriter.WriteEmpty();

			/* x100 - x107 */
			bytesWriter.WriteString(string.Empty, 8, ' ');
			bytesWriter.WriteEmpty();

			/* x108 - x10F */
			bytesWriter.WriteString(string.Empty, 8, ' ');
			bytesWriter.WriteEmpty();

			/* x110 - x137 */
			bytesWriter.WriteString(gameDetails.WeatherCondition == WeatherCondition.None ? string.Empty : gameDetails.WeatherCondition.ToString(), 50, ' ');
			// WeatherCondition.None becomes a blank field; any other value is written as its enum
			// name in a 50-character field.
			bytesWriter.WriteEmpty();

			// Null flags default to false, so the .Value reads in the flag byte below cannot
			// throw.
			bool? neutralVenue = gameDetails.IsNeutralVenue ?? false;
			bool? conferenceGame = gameDetails.IsConferenceGame ?? false;

			/* x138 - x1EF */
			Official[] officials = gameSetup.GetOfficials(gameContext.FixtureId);
			// Officials fill six fixed name slots, however many are configured.
			WriteOfficials(officials, bytesWriter);

			/* x1F0 - x20F */
			bytesWriter.WriteEmpty(31);

			/* x210 - x213 */
			bytesWriter.WriteAsInt(gameDetails.Attendance);

			/* x214 */
			bytesWriter.WriteBoolArrayToOneByte(new bool[]
			{
				false, //x214.0
				false, //x214.1
				false, //x214.2
				false, //x214.3
				false, //x214.4
				false, //x214.5
				neutralVenue.Value, //x214.6
				conferenceGame.Value //x214.7
			});

			/* x215 - x219 */
			bytesWriter.WriteEmpty(5);

			/* x21A - x21B */
			bytesWriter.WriteAsShort(gameContext.PenaltyShootoutKicks.Length);

			/* x21C - x249 */
			bytesWriter.WriteEmpty(46);
		}

		/// <summary>
		/// Writes the team's external id in 9 characters and its name in 20, each space-padded and
		/// followed by one WriteEmpty terminator.
		/// </summary>
		private static void WriteTeamIdAndName(TeamId teamId, GameContext gameContext, BytesWriter bytesWriter)
		{
			// GetTeam and the id lookup both go through the context; the same helper serves away
			// and home, so the two records are identical in shape.
			Team team = gameContext.GetTeam(teamId);

			bytesWriter.WriteString(gameContext.GetAltavanTeamId(teamId), 9, ' ');
			bytesWriter.WriteEmpty();
			bytesWriter.WriteString(team.Name, 20, ' ');
			bytesWriter.WriteEmpty();
		}

		private static void WriteTeamRecords(TeamId teamId, GameContext gameContext, BytesWriter bytesWriter)
		{
			Team team = gameContext.GetTeam(teamId);
			// The winner is passed into both record lookups, so the records take this game's
			// result as an input.
			TeamId winningTeamId = gameContext.GetWinningTeamId();

			TeamRecord competitionRecord = gameContext.GetTeamCompetitionRecord(teamId, team, winningTeamId);
			TeamRecord conferenceRecord = gameContext.GetTeamConferenceRecord(teamId, team, winningTeamId);

			// Both records share one 20-character field, competition first, separated by ", ".
			var recordString = $"{competitionRecord.ToAltavanFormat()}, {conferenceRecord.ToAltavanFormat()}";

			bytesWriter.WriteString(recordString, 20, ' ');
			bytesWriter.WriteEmpty();
		}

		private static void WriteOfficials(Official[] officials, BytesWriter bytesWriter)
		{
			// Each slot is 20 space-padded characters plus one WriteEmpty terminator.
			void WriteOfficialName(string fullName)
			{
				bytesWriter.WriteString(fullName, 20, ' ');
				bytesWriter.WriteEmpty();
			}

			// Takes at most the first four official names and pads with empty strings to exactly
			// four. Example: two officials give two names and two blanks; seven officials give
			// only the first four.
			var officialsAndEmpties = officials.Select(o => o.FullName()).Concat(Enumerable.Repeat(string.Empty, 4)).Take(4);
			var namesToWrite = officialsAndEmpties.ToArray();
			foreach (var name in namesToWrite)
			{
				WriteOfficialName(name);
			}

			// The last two slots are always blank, making six name fields in total.
			WriteOfficialName(string.Empty);

			WriteOfficialName(string.Empty);
		}

		/// <summary>
		/// Writes LINESCOR: for the away team and then the home team, the full-time score followed
		/// by per-half scores.
		/// </summary>
		private static void WriteLineScoreSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			HalvesScores scores = gameContext.HalvesScores;
			// Regular halves come first, then extra-time halves, so the slots follow play order.
			var scoresPerHalf = scores.RegularHalvesScores.Concat(scores.ExtraTimeHalvesScores).ToArray();

			void WriteTeamScores(TeamId teamId)
			{
				// The full-time value is read from FullTimeScore, not summed from the halves.
				int fullTimeScore = scores.FullTimeScore.GetTeamStats(teamId);
				bytesWriter.WriteAsShort(fullTimeScore);

				var halvesScores = scoresPerHalf.Select(s => s.GetTeamStats(teamId));
				// The helper is given six slots whatever the number of halves. Example: two
				// regular and two extra-time halves give four values for six slots.
				bytesWriter.WriteAllAsShortAndFillEmpty(halvesScores, 6);
			}

			/* x00 - x07 */
			bytesWriter.WriteString("LINESCOR");

			// Away before home, matching the team order of the other blocks except GINS.
			WriteTeamScores(gameContext.AwayTeamId);
			WriteTeamScores(gameContext.HomeTeamId);
		}

		private static void WriteTeamsStatsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("TEAMSTAT");

			// Away before home.
			WriteTeamStats(gameContext.AwayTeamId, gameContext, bytesWriter);
			WriteTeamStats(gameContext.HomeTeamId, gameContext, bytesWriter);
		}

		/// <summary>
		/// Writes ten statistics for one team, each as a full-time value followed by six per-period
		/// slots. Entries that are not calculated are still written as zeros so that later
		/// statistics keep their positions. A second overload with GameContext first writes the
		/// team-totals record of the stats blocks; the argument order picks the overload.
		/// </summary>
		private static void WriteTeamStats(TeamId teamId, GameContext gameContext, BytesWriter bytesWriter)
		{
			// Binds team, context and writer, so each statistic below needs only its selector.
			void WriteFullTimeAndPerPeriodStatistics(Func<TeamBoxStats, int> statisticSelector)
				=> WriteTeamFullTimeAndPerPeriodStatistics(teamId: teamId,
					gameContext: gameContext, statisticSelector, bytesWriter: bytesWriter);

			/* TOTSHOT */
			WriteFullTimeAndPerPeriodStatistics(b => b.TotalShots);

			/* SHOTSAVED */
			WriteFullTimeAndPerPeriodStatistics(b => b.TotalSavedShots);

			/* TOTGOAL */
			WriteFullTimeAndPerPeriodStatistics(b => b.TotalGoals);

			/* CORKICKS */
			WriteFullTimeAndPerPeriodStatistics(b => b.Corners);

			/* LINETHROW (not calculated, will be always 0) */
			WriteFullTimeAndPerPeriodStatistics(_ => 0);

			/* TOTATTACKS (not calculated, will be always 0) */
			WriteFullTimeAndPerPeriodStatistics(_ => 0);

			/* TOTFOULS */
			WriteFullTimeAndPerPeriodStatistics(b => b.FoulsCommitted);

			/* TOTOFFS */
			WriteFullTimeAndPerPeriodStatistics(b => b.Offsides);

			/* TOTCHARG (not calculated, will be always 0) */
			WriteFullTimeAndPerPeriodStatistics(_ => 0);

			/* TOTGRATT (not calculated, will be always 0) */
			WriteFullTimeAndPerPeriodStatistics(_ => 0);
		}

		/// <summary>
		/// Applies the selector to the full-game box stats and to each period's box stats, in the
		/// order PeriodBoxStats yields them.
		/// </summary>
		private static void WriteTeamFullTimeAndPerPeriodStatistics(TeamId teamId, GameContext gameContext, Func<TeamBoxStats, int> statisticSelector, BytesWriter bytesWriter)
		{
			// The full-time value is read from FullBoxStats, not summed from the periods.
			int fullTimeCount = statisticSelector(gameContext.FullBoxStats.GetTeamBoxStats(teamId));
			// A deferred LINQ query; it runs when the writer enumerates it.
			var halvesCounts = gameContext.PeriodBoxStats.Select(p => p.BoxStats.GetTeamBoxStats(teamId)).Select(statisticSelector);
			bytesWriter.WriteAsShort(fullTimeCount);
			bytesWriter.WriteAllAsShortAndFillEmpty(halvesCounts, 6);
		}

		/// <summary>
		/// Writes GINS: the goalkeeper count plus one, a 26-byte zero block, then one record per
		/// goalkeeper, home team first.
		/// </summary>
		private void WriteGinsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			// Map turns each team's goalkeeper ids into Player objects; Merge then adds the two
			// array lengths. Example: two home keepers and one away keeper give a count of 3 and a
			// written value of 4.
			var teamsGoalkeepers = playersOnPitchAggregator.GetAllPlayedGoalKeepers(gameContext.FixtureId)
				.Map((tId, playerIds) => playerIds.Select(pId => gameContext.GetPlayer(tId, pId)).ToArray());

			var gkCount = teamsGoalkeepers.Merge((gks1, gks2) => gks1.Length + gks2.Length);
			
			/* x00 - x07 */
			bytesWriter.WriteString("GINS", 8, ' ');

			/* x08 - x09 */
			bytesWriter.WriteAsShort(gkCount + 1);

			/* x0A - x23 */
			bytesWriter.WriteEmpty(26);

			/*
			  Write a GNUM >= 0 for all goalkeepers of Home and Away teams
			 */
			void WriteForTeam(TeamId teamId)
				=> WriteGoalkeepersData(gameContext: gameContext, teamId: teamId, players: teamsGoalkeepers.GetTeamValue(teamId), bytesWriter: bytesWriter);

			// Home is written before away here, unlike the other team-ordered blocks.
			WriteForTeam(gameContext.HomeTeamId);
			WriteForTeam(gameContext.AwayTeamId);
		}

		private static void WriteGoalkeepersData(GameContext gameContext, TeamId teamId, IEnumerable<Player> players, BytesWriter bytesWriter)
		{
			foreach (Player gk in players)
			{
				WriteGoalkeeperData(gameContext, teamId, gk, bytesWriter);
			}
		}

		/// <summary>
		/// Writes one goalkeeper record: home flag, shirt number, the phase of the player's first
		/// entry, and the time played in that phase.
		/// </summary>
		private static void WriteGoalkeeperData(GameContext gameContext, TeamId teamId, Player player, BytesWriter bytesWriter)
		{
			// Fallback phase used when the player has no recorded entry.
			const int DefaultGoalKeepingPhase = 1;
			IPlayerPlayTime playerPlayTime = gameContext.GetPlayerPlayTime(teamId, player.Id);
			// With no initial entry time, the record falls back to regular phase 1 at zero.
			PhaseTime initialGkEntryInPhase1 = playerPlayTime.GetInitialEntryGameTime()
			                                   ?? new PhaseTime(new Phase(DefaultGoalKeepingPhase, Football.Domain.Events.Phases.PhaseType.Regular), TimeSpan.Zero);
			int goalkeepingPhaseNumber = gameContext.GetPhaseNumber(initialGkEntryInPhase1.Phase);
			// Only the time within the entry phase is counted, not the whole game.
			TimeSpan totalTimePlayingAsGoalkeeper = playerPlayTime.GetTotalTimeInPhase(initialGkEntryInPhase1.Phase).GameClock;

			// True for the home team, false for the away team.
			bool homeTeamBit = gameContext.HomeTeamId == teamId;
			// The TotalMinutes cast truncates, while Seconds is the 0–59 component. Example: 95:07
			// of play is written as 95 and 7.
			int gameClockMinutes = (int) totalTimePlayingAsGoalkeeper.TotalMinutes;
			int gameClockSeconds = totalTimePlayingAsGoalkeeper.Seconds;

			/* x00 - x07 */
			bytesWriter.WriteEmpty();

			/* x08 */
			bytesWriter.WriteBool(homeTeamBit);

			/* tmRef1: x09 - x10 */
			bytesWriter.WriteString(player.Number, 2, ' ');
			// The shirt number takes 2 characters, followed by 8 zero bytes.
			bytesWriter.WriteEmpty(8);

			/* x011 - x12 */
			bytesWriter.WriteAsShort(goalkeepingPhaseNumber);

			/* x13 - x14 */
			bytesWriter.WriteAsShort(gameClockMinutes);

			/* x15 - x16 */
			bytesWriter.WriteAsShort(gameClockSeconds);

			/* x17 - x1E */
			bytesWriter.WriteEmpty(8);
		}

		/// <summary>
		/// Writes SCORING: the action count plus one, 76 zero bytes, then one record per action in
		/// ScoringActions order. With no goals the count is 1 and no records follow.
		/// </summary>
		private void WriteScoringSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			ScoringAction[] scoringActions = gameContext.ScoringActions;

			/* x00 - x07 */
			bytesWriter.WriteString("SCORING", 8, ' ');

			/* x08 - x09 */
			bytesWriter.WriteAsShort(scoringActions.Length + 1);

			/* x0A - x55 */
			bytesWriter.WriteEmpty(76);

			foreach (ScoringAction scoringAction in scoringActions)
			{
				WriteScoringAction(gameContext, scoringAction, bytesWriter);
			}
		}

		private void WriteScoringAction(GameContext gameContext, ScoringAction scoringAction, BytesWriter bytesWriter)
		{
			// Same minute and second split as in the goalkeeper record.
			int phaseNumber = gameContext.GetPhaseNumber(scoringAction.Phase);
			int gameClockMinutes = (int) scoringAction.Time.TotalMinutes;
			int gameClockSeconds = scoringAction.Time.Seconds;

			// The running score immediately after this action, so successive records carry, for
			// example, 1-0 and then 1-1.
			Football.Shared.Statistics.Stats score = scoreCalculator.GetInGameScoreAfterAction(gameContext.FixtureId, scoringAction.Id);

			// The home flag follows PointForTeam rather than the scorer's own team.
			bool homeTeamBit = gameContext.HomeTeamId == scoringAction.PointForTeam();
			// The goalkeeper is looked up for GoalForTeam and may come back as a default value. In
			// that case the lookup below leaves goalKeeperPlayer null and the field blank.
			TeamPlayer goalKeeper = gameContext.GetGoalkeeperDuringActionOrDefault(scoringAction.Id, scoringAction.GoalForTeam);

			// The Try results are ignored; a failed lookup leaves null, and the number fields fall
			// back to blank.
			gameContext.TryGetPlayer(scoringAction.Scorer, out Player? scorer);
			gameContext.TryGetPlayer(scoringAction.Assist, out Player? assist);
			gameContext.TryGetPlayer(scoringAction.SecondAssist, out Player? secondAssist);
			gameContext.TryGetPlayer(goalKeeper, out Player? goalKeeperPlayer);

			// The season goal number is looked up only for a known scorer on a goal that is not an
			// own goal; otherwise it is 0.
			int goalSeasonNumber = scorer != null && !scoringAction.IsOwnGoal()
				? gameContext.GetSeasonGoalNumberOfPlayer(teamId: scoringAction.Scorer.TeamId, playerId: scorer.Id, scoringActionId: scoringAction.Id)
				: 0;

			// Own goals show "TM" instead of a number; an unknown scorer gives a blank.
			var scorerNumber = scoringAction.IsOwnGoal() ? "TM" : (scorer?.Number ?? string.Empty);

			/* x00 */
			bytesWriter.WriteBool(homeTeamBit);
			// Zero byte after the home flag.
			bytesWriter.WriteEmpty();

			/* scoreref1 */
			bytesWriter.WriteString(scorerNumber, 2, ' ');
			bytesWriter.WriteEmpty();

			/* assistref1a */
			bytesWriter.WriteString(assist?.Number ?? string.Empty, 2, ' ');
			bytesWriter.WriteEmpty();

			/* assistref2a */
			bytesWriter.WriteString(secondAssist?.Number ?? string.Empty, 2, ' ');
			bytesWriter.WriteEmpty();

			/* gkref */
			bytesWriter.WriteString(goalKeeperPlayer?.Number ?? string.Empty, 2, ' ');
			// Each two-character reference is followed by one terminator.
			bytesWriter.WriteEmpty();

			/* x26 - x27 */
			bytesWriter.WriteAsShort(phaseNumber);

			/* x28 - x29 */
			bytesWriter.WriteAsShort(gameClockMinutes);

			/* x2A - x2B */
			bytesWriter.WriteAsShort(gameClockSeconds);

			/* x2C - x2D */
			bytesWriter.WriteAsShort(score.GetTeamStats(gameContext.AwayTeamId));

			/* x2E - x2F */
			bytesWriter.WriteAsShort(score.GetTeamStats(gameContext.HomeTeamId));

			/* x30 - x33 */
			bytesWriter.WriteEmpty(4);

			/* x34 - x35 */
			bytesWriter.WriteAsShort(goalSeasonNumber);

			/* x36 - x39 */
			bytesWriter.WriteEmpty(4);

			/* x3A - x61 */
			bytesWriter.WriteString(scoringAction.Description ?? string.Empty, 40, ' ');

			/* x62 - 0x64 */
			bytesWriter.WriteEmpty(2);
		}

		/// <summary>
		/// Writes the same fixed flag and 17 zero bytes for every fixture.
		/// </summary>
		private static void WriteGameResultSection(BytesWriter bytesWriter)
		{
			/* x00 - 0x07: GARESULT */
			bytesWriter.WriteString("GARESULT");

			/* x08 - x08 */
			bytesWriter.WriteBool(true);

			/* x09 - x1A */
			bytesWriter.WriteEmpty(17);
		}

		/// <summary>
		/// Writes PENALTY: the booking count plus one, 20 zero bytes, then one record per booking.
		/// </summary>
		private static void WriteBookingsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			Booking[] gameBookings = gameContext.Bookings;

			/* x00 - x07 */
			bytesWriter.WriteString("PENALTY", 8, ' ');

			/* x08 - x09 */
			bytesWriter.WriteAsShort(gameBookings.Length + 1);

			/* x0A - x1D */
			bytesWriter.WriteEmpty(20);

			foreach (Booking booking in gameBookings)
			{
				WriteBookingRecord(gameContext, booking, bytesWriter);
			}
		}

		/// <summary>
		/// Writes one booking record: 4 zero bytes, home flag, zero byte, number, 2 zero bytes,
		/// phase, minute, second, card code and 2 zero bytes.
		/// </summary>
		private static void WriteBookingRecord(GameContext gameContext, Booking booking, BytesWriter bytesWriter)
		{
			int phaseNumber = gameContext.GetPhaseNumber(booking.Phase);
			// TotalMinutes is truncated and Seconds is the 0–59 component, as in the other
			// records.
			int gameClockMinutes = (int) booking.Time.TotalMinutes;
			int gameClockSeconds = booking.Time.Seconds;

			bool homeTeamBit = booking.TeamId == gameContext.HomeTeamId;

			// The result is ignored; if no player matches, the number field shows "TM".
			gameContext.TryGetPlayer(booking.TeamId, booking.TeamMemberId, out Player? player);

			bytesWriter.WriteEmpty(4);

			bytesWriter.WriteBool(homeTeamBit);

			bytesWriter.WriteEmpty();

			bytesWriter.WriteString(player?.Number ?? "TM", 2, ' ');

			bytesWriter.WriteEmpty(2);

			bytesWriter.WriteAsShort(phaseNumber);

			bytesWriter.WriteAsShort(gameClockMinutes);

			bytesWriter.WriteAsShort(gameClockSeconds);

			// The card code comes from the ToPakCardType extension.
			bytesWriter.WriteAsShort(booking.CardType.ToPakCardType());

			bytesWriter.WriteEmpty(2);
		}

		private static void WriteAwayStatsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("VISSTAT", 8, ' ');

			// Away team record list.
			WriteTeamAndPlayersStats(gameContext, gameContext.AwayTeamId, bytesWriter);
		}

		private static void WriteHomeStatsSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("HOMESTAT", 8, ' ');

			// Home team record list.
			WriteTeamAndPlayersStats(gameContext, gameContext.HomeTeamId, bytesWriter);
		}

		/// <summary>
		/// Writes the per-player records followed by one team-totals record; the count covers both.
		/// </summary>
		private static void WriteTeamAndPlayersStats(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
		{
			/* Stats for each player, plus the final team totals */
			PlayerStats[] players = gameContext.FullBoxStats.GetTeamBoxStats(teamId).PlayersStats;

			/* Number of players, plus one for team totals */
			bytesWriter.WriteAsShort(players.Length + 1);

			/* Array of players stats */
			foreach (PlayerStats player in players)
			{
				// Players are written in PlayersStats order.
				WritePlayerStats(gameContext, teamId, player, bytesWriter);
			}

			/* Team total */
			WriteTeamStats(gameContext, teamId, bytesWriter);
		}

		/// <summary>
		/// Writes one fixed-length player record: name, number, participation and starter flags,
		/// attacking counts, special goals, cards and fouls, goalkeeping figures and time played.
		/// </summary>
		private static void WritePlayerStats(GameContext gameContext, TeamId teamId, PlayerStats playerStats,
			BytesWriter bytesWriter)
		{
			Player player = gameContext.GetPlayer(teamId, playerStats.PlayerId);

			IPlayerPlayTime playerPlayTime = gameContext.GetPlayerPlayTime(teamId, player.Id);
			// Goalkeeping time across the whole game, unlike the GINS record, which counts only
			// the entry phase.
			TimeSpan goalkeepingTime = playerPlayTime.GetTotalTimeAsGoalkeeper().GameClock;

			bool goalKeeped = gameContext.PlayedAsGoalkeeper(teamId, player.Id);
			TimeSpan playedTime = playerPlayTime.GetTotalTime().GameClock;

			// Boolean results become 0 or 1 shorts.
			int scoredWinningGoal = gameContext.PlayerScoredWinningGoal(teamId: teamId, player.Id) ? 1 : 0;

			int goalsOvertime = gameContext.CountPlayerGoalsInExtraTime(teamId, playerStats.PlayerId);
			int goalsWithoutAssist = gameContext.CountPlayerGoalsWithoutAssist(teamId, playerStats.PlayerId);
			int goalsFirst = gameContext.CountPlayerFirstGoals(teamId, player.Id);

			// Per-period goals against and saves are each written into six slots after the
			// full-game value.
			var goalsAgainstPerPeriod =
				gameContext.SelectPlayerStatsPerPeriod(teamId, playerStats.PlayerId, p => p.GoalsAgainst);

			var savesPerPeriod =
				gameContext.SelectPlayerStatsPerPeriod(teamId, playerStats.PlayerId, p => p.Saves);

			// Based on the team's full-game goals against. It is credited only to players who kept
			// goal (see x767), so an outfield player always gets 0.
			int goalsAgainstZeroBit = gameContext.FullBoxStats.GetTeamBoxStats(teamId).GoalsAgainst == 0 ? 1 : 0;
			// Participation flag, separate from the starter flag.
			bool playerOnPitchBit = gameContext.ParticipatedInGame(teamId, player.Id);

			/* x00 - x13 */
			bytesWriter.WriteString(player.FullNameStartingSurnameWithSeparator(), 20, ' ');
			bytesWriter.WriteEmpty();

			/* tmNum */
			bytesWriter.WriteString(player.Number, 2, ' ');
			bytesWriter.WriteEmpty();

			bytesWriter.WriteBool(playerOnPitchBit);

			bytesWriter.WriteBool(player.IsStarter);

			bytesWriter.WriteEmpty(6);

			bytesWriter.WriteAsShort(playerStats.TotalShots);

			bytesWriter.WriteAsShort(playerStats.ShotOnGoal);

			bytesWriter.WriteAsShort(playerStats.ScoredGoals);

			bytesWriter.WriteAsShort(playerStats.Assists);

			bytesWriter.WriteAsShort(playerStats.GetHatTricksCount());

			bytesWriter.WriteEmpty(2);

			bytesWriter.WriteAsShort(playerStats.PenaltyKicks);

			bytesWriter.WriteEmpty(8);

			bytesWriter.WriteAsShort(scoredWinningGoal);

			bytesWriter.WriteEmpty(2);

			bytesWriter.WriteAsShort(goalsOvertime);

			bytesWriter.WriteAsShort(goalsFirst); //intentionally swapped

			bytesWriter.WriteAsShort(goalsWithoutAssist); //intentionally swapped

			bytesWriter.WriteAsShort(playerStats.PenaltyGoals);

			bytesWriter.WriteEmpty(12);

			// Total cards equal yellows plus reds. Example: 1 yellow and 1 red give 2, then 1,
			// then 1.
			bytesWriter.WriteAsShort(playerStats.AllYellowCards + playerStats.RedCards);

			bytesWriter.WriteAsShort(playerStats.RedCards);

			bytesWriter.WriteAsShort(playerStats.AllYellowCards);

			bytesWriter.WriteAsShort(playerStats.FoulsCommitted);

			bytesWriter.WriteEmpty(14);

			// Minutes and seconds come from the goalkeeping TimeSpan: total minutes and the
			// seconds component.
			bytesWriter.WriteAsShort(goalkeepingTime.TotalMinutes);

			bytesWriter.WriteAsShort(goalkeepingTime.Seconds);

			bytesWriter.WriteAsShort(playerStats.GoalsAgainst);

			bytesWriter.WriteAllAsShortAndFillEmpty(goalsAgainstPerPeriod, 6);

			bytesWriter.WriteAsShort(playerStats.Saves);

			bytesWriter.WriteAllAsShortAndFillEmpty(savesPerPeriod, 6);

			bytesWriter.WriteEmpty(12);

			// Example: a team that conceded 0 gives 1 for its goalkeeper; it gives 0 otherwise, or
			// for a non-goalkeeper.
			bytesWriter.WriteAsShort(goalKeeped ? goalsAgainstZeroBit : 0);

			bytesWriter.WriteEmpty(4);

			bytesWriter.WriteAsShort(playerStats.ShotsFaced);

			bytesWriter.WriteEmpty(6);

			// Played minutes and seconds are separated by ten zero bytes.
			bytesWriter.WriteAsShort(playedTime.TotalMinutes);

			bytesWriter.WriteEmpty(10);

			bytesWriter.WriteAsShort(playedTime.Seconds);

			bytesWriter.WriteEmpty(2);
		}

		/// <summary>
		/// Writes the team-totals record in the same length and field layout as a player record,
		/// checked field by field. Each counting value is the team figure minus the sum over listed
		/// players, that is, the part not attributed to any player.
		/// </summary>
		private static void WriteTeamStats(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
		{
			TeamBoxStats teamStats = gameContext.FullBoxStats.GetTeamBoxStats(teamId);

			int goalsExtraTime = gameContext.CountTeamGoalsInExtraTime(teamId);
			int goalsWithoutAssist = gameContext.CountTeamGoalsWithoutAssist(teamId);
			int goalsFirst = gameContext.CountTeamFirstGoals(teamId);
			int scoredWinningGoal = gameContext.TeamScoredWinningGoal(teamId: teamId) ? 1 : 0;

			// Example: team TotalShots 14 with players summing to 12 writes 2.
			int offTargetShots = teamStats.TotalShots -
			                     gameContext.SumPlayersStats(teamId, selector: p => p.TotalShots);

			int ontargetShots = teamStats.ShotOnGoal -
			                    gameContext.SumPlayersStats(teamId, selector: p => p.ShotOnGoal);

			int scoredGoalsFromShots = teamStats.TotalGoals - gameContext.SumPlayersStats(teamId, selector: p => p.ScoredGoals);

			int penaltyKicksTaken =
				teamStats.PenaltyKicks - gameContext.SumPlayersStats(teamId, selector: p => p.PenaltyKicks);

			// Computed from PenaltyGoals, the same source as the player record's word at this
			// position.
			int penaltyKicksMissed =
				teamStats.PenaltyGoals - gameContext.SumPlayersStats(teamId, selector: p => p.PenaltyGoals);

			int yellowCardsOutOfDissent =
				teamStats.AllYellowCards - gameContext.SumPlayersStats(teamId, selector: p => p.AllYellowCards);

			int redCardsOutOfDissent = teamStats.RedCards - gameContext.SumPlayersStats(teamId, selector: p => p.RedCards);

			// Unlike the player record, this bit is not gated on goalkeeping.
			int goalsAgainstZeroBit = teamStats.GoalsAgainst == 0 ? 1 : 0;

			/* x00 - x13 */
			bytesWriter.WriteString("TEAM", 20, ' ');
			// The "TEAM" name and "TM" number fill the player name and number fields.
			bytesWriter.WriteEmpty();

			/* tmNum 2 chars: reserved for team jersey - TM */
			bytesWriter.WriteString("TM", 2, ' ');
			bytesWriter.WriteEmpty();

			/* bit 0 = t: 1 = team (1) */
			bytesWriter.WriteBool(true);

			/* bit 1 = s: 1 = starter (0) */
			bytesWriter.WriteBool(false);

			/* 6 bytes null */
			bytesWriter.WriteEmpty(6);

			/* word: shots */
			bytesWriter.WriteAsShort(offTargetShots);

			/* word: shots saved */
			bytesWriter.WriteAsShort(ontargetShots);

			/* word: goals */
			bytesWriter.WriteAsShort(scoredGoalsFromShots);

			/* word: ? (not calculated) */
			bytesWriter.WriteEmpty(2);

			/* word: ? (not calculated) */
			bytesWriter.WriteEmpty(2);

			/* word: ? (not calculated) */
			bytesWriter.WriteEmpty(2);

			/* word: penaltyKicksTaken */
			bytesWriter.WriteAsShort(penaltyKicksTaken);

			// Gap matching the player record's 8 zero bytes after penalty kicks.
			bytesWriter.WriteEmpty(8);

			/* word: winningGoalsCount */
			bytesWriter.WriteAsShort(scoredWinningGoal);

			bytesWriter.WriteEmpty(2);

			/* word: goalsExtraTime */
			bytesWriter.WriteAsShort(goalsExtraTime);

			/* word: goalsFirst */
			bytesWriter.WriteAsShort(goalsFirst); //intentionally swapped

			/* word: goalsWithoutAssist */
			bytesWriter.WriteAsShort(goalsWithoutAssist); //intentionally swapped

			// Sits where the player record has penalty goals.
			bytesWriter.WriteAsShort(penaltyKicksMissed);

			// The card words follow the player layout: combined, red, yellow. Example: 1
			// unattributed yellow and 0 reds give 1, 0, 1.
			bytesWriter.WriteEmpty(12);

			/* word: countYellowCards */
			bytesWriter.WriteAsShort(yellowCardsOutOfDissent + redCardsOutOfDissent);

			/* word: countRedCards */
			bytesWriter.WriteAsShort(redCardsOutOfDissent);

			/* word: countYellowCards */
			bytesWriter.WriteAsShort(yellowCardsOutOfDissent);

			/* word: countFouls */
			bytesWriter.WriteAsShort(teamStats.TeamFoulsCommitted);

			// Gap matching the player record's 14 zero bytes before goalkeeping time.
			bytesWriter.WriteEmpty(14);

			/* word: LineBreakTotal (not calculated) */
			bytesWriter.WriteEmpty(2);

			/* word: AttacksTotal (not calculated) */
			bytesWriter.WriteEmpty(2);

			/* word: FreeKicksTotal (not calculated) */
			bytesWriter.WriteEmpty(2);

			// This and the six-slot block below sit at the offsets of the player record's
			// per-period goals-against and saves, and are written empty.
			bytesWriter.WriteAllAsShortAndFillEmpty(new int[] { }, 6);

			/* word: Gk Shot Faced */
			bytesWriter.WriteAsShort(0);

			bytesWriter.WriteAllAsShortAndFillEmpty(new int[] { }, 6);

			// The remaining writes mirror the player record's tail so that both records end at the
			// same length.
			bytesWriter.WriteEmpty(12);

			/* word: goal clean sheet bit: goalsAgainstZeroBit */
			bytesWriter.WriteAsShort(goalsAgainstZeroBit);

			bytesWriter.WriteEmpty(4);

			bytesWriter.WriteEmpty(2);

			bytesWriter.WriteEmpty(6);

			/* word: total minutes played */
			bytesWriter.WriteEmpty(2);

			bytesWriter.WriteEmpty(10);

			/* word: seconds */
			bytesWriter.WriteEmpty(2);

			// Final two bytes, matching the player record's trailing WriteEmpty(2).
			bytesWriter.WriteEmpty(2);
		}

		private static void WriteAwayStartersSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("VSTARTER", 8, ' ');

			// Away starters.
			WriteTeamStarters(gameContext, gameContext.AwayTeamId, bytesWriter);
		}

		private static void WriteHomeStartersSection(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07 */
			bytesWriter.WriteString("HSTARTER", 8, ' ');

			// Home starters.
			WriteTeamStarters(gameContext, gameContext.HomeTeamId, bytesWriter);
		}

		/// <summary>
		/// Writes number and position slots for a team's starters. Blank slots pad the list to
		/// eleven when there are fewer. With more than eleven, the loop bound is negative, so every
		/// starter is written and no padding is added.
		/// </summary>
		private static void WriteTeamStarters(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
		{
			// Each slot is a 2-character number and a 4-character position, each followed by one
			// terminator.
			void WriteNumberAndPosition(string number, string position)
			{
				bytesWriter.WriteString(number, 2, ' ');
				bytesWriter.WriteEmpty();
				bytesWriter.WriteString(position, 4, ' ');
				bytesWriter.WriteEmpty();
			}

			Player[] players = gameContext.GetStarters(teamId);

			foreach (var player in players)
			{
				var playingPosition = player.Position.ToAltavanPosition();
				// None becomes a blank; any other position is written as its enum name in upper
				// case.
				var positionAsString = playingPosition == PlayingPosition.None ? string.Empty : playingPosition.ToString().ToUpper();

				WriteNumberAndPosition(player.Number, positionAsString);
			}

			// Example: 10 starters give 10 filled slots and 1 blank slot.
			for (int i = 0; i < (11 - players.Length); i++)
			{
				WriteNumberAndPosition(string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// Writes SORESULT: the kick count plus one, 8 zero bytes, then one short record per kick
		/// in PenaltyShootoutKicks order.
		/// </summary>
		private static void WriteSoResult(GameContext gameContext, BytesWriter bytesWriter)
		{
			/* x00 - x07: SORESULT */
			bytesWriter.WriteString("SORESULT");

			var kicks = gameContext.PenaltyShootoutKicks;

			/* x08 - x09 */
			bytesWriter.WriteAsShort(kicks.Length + 1);

			/* x0A - x11 */
			bytesWriter.WriteEmpty(8);

			foreach (PenaltyShootoutKick penaltyShootoutKick in kicks)
			{
				bool homeTeamBit = penaltyShootoutKick.Team == gameContext.HomeTeamId;
				// The result is ignored; an unknown kicker gives a blank number.
				gameContext.TryGetPlayer(penaltyShootoutKick.Team, penaltyShootoutKick.PlayerId, out Player? player);
				var playerRef = player?.Number ?? string.Empty;
				// A goal is 2, any other recorded outcome is 1, and no outcome is 0.
				var resultCode = penaltyShootoutKick.Outcome == PenaltyOutcome.Goal ? 2
					: (penaltyShootoutKick.Outcome != null ? 1
						: 0);
				bytesWriter.WriteBool(homeTeamBit);
				bytesWriter.WriteEmpty();
				bytesWriter.WriteString(playerRef, 2, ' ');
				bytesWriter.WriteEmpty(2);
				bytesWriter.WriteAsShort(resultCode);
			}
		}

		/// <summary>
		/// Combines all eight dependencies into the context; the argument order here differs from
		/// the constructor's.
		/// </summary>
		private GameContext CreateGameContextForFixture(string fixtureId)
		{
			return new GameContext(fixtureId, gameSetup, boxStatsCalculator, scoreCalculator, pbpCalculator, actionLog,  playersOnPitchAggregator, playTimeCalculator, phaseAggregator);
		}
	}
}
