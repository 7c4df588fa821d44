/*
 * Builds one binary game report for a single fixture from live match aggregators. PakTranslator
 * keeps the aggregators given to its constructor. Translate wraps them, with the fixture id, in a
 * GameContext that every section writer queries. It writes a main section of tagged, fixed-layout
 * blocks in a set order: rules, game details, line score, team stats, goalkeepers, scoring,
 * result, bookings, per-player stats, starters and shootout. It then adds a play-by-play text
 * section and a short trailing section, and puts a header with their lengths in front of all
 * three. Unused fields are still written blank or zero, so every later field keeps its offset.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations.Pak
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Extensions;
    using Football.Aggregators.ActionLog;
    using Football.Aggregators.ActionLog.Actions;
    using Football.Aggregators.ActivePeriod;
    using Football.Aggregators.BoxStats;
    using Football.Aggregators.GameSetup;
    using Football.Aggregators.GameSetup.Models;
    using Football.Aggregators.PlayByPlay;
    using Football.Aggregators.PlayerOnPitchTimeCalculator;
    using Football.Aggregators.PlayersOnPitchCalculator;
    using Football.Aggregators.ScoreStats;
    using Football.Domain.Events;
    using Football.Domain.Events.Phases;
    using Football.Domain.Events.Setup.Models;
    using Football.Shared;
    using Football.Shared.Statistics;
    using Official = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Official;
    using Player = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Player;

    /// <summary>
    /// Apart from the injected aggregators it keeps no state between calls. Each Translate call
    /// builds its own GameContext and writers, so one instance can translate any fixture the
    /// aggregators know.
    /// </summary>
    public class PakTranslator
    {
        /// <summary>
        /// These references are passed into each GameContext built by Translate. gameSetup,
        /// scoreCalculator and playersOnPitchAggregator are also read directly by the game-details,
        /// scoring and goalkeeper writers.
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
        /// Stores each dependency exactly as given, with no checks.
        /// </summary>
        public PakTranslator(
            ActionLogAggregator actionLog,
            PhaseAggregator phaseAggregator,
            BoxStatsCalculator boxStatsCalculator,
            PlayByPlayCalculator pbpCalculator,
            GameSetupAggregator gameSetup,
            ScoreCalculator scoreCalculator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            PlayerPlayTimeCalculator playTimeCalculator)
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
        /// Returns header + main section + play-by-play text + trailing section as one array. The
        /// main and trailing sections are built in their own writers first, because the header must
        /// carry their byte lengths before any section body is written.
        /// </summary>
        public byte[] Translate(string fixtureId)
        {
            // A fresh play-by-play translator is made per call; it reads the same GameContext as
            // the main section.
            var pbpTranslator = new PakPlayByPlayTranslator();
            // One shared context for the whole report, so every block and the play-by-play text
            // describe the same view of the fixture.
            var gameContext = new GameContext(
                fixtureId,
                gameSetup,
                boxStatsCalculator,
                scoreCalculator,
                pbpCalculator,
                actionLog,
                playersOnPitchAggregator,
                playTimeCalculator,
                phaseAggregator);

            // Filled inside the using block, because GetBytes has to be called while the writer is
            // still alive; the header below needs its Length.
            byte[] MainSectionBytes = null;

            // The call order here is the layout order of the main section. Moving a call shifts
            // every later block.
            using (var bytesWriter = new BytesWriter())
            {
                // For versionNumber 1 this writes the text "VERSION 1".
                WriteVersion(1, bytesWriter);
                WriteRulesSection(gameContext, bytesWriter);
                WriteGameDetailsSection(gameContext, bytesWriter);
                WriteLineScoreSection(gameContext, bytesWriter);
                WriteTeamsStatsSection(gameContext, bytesWriter);
                WriteGinsSection(gameContext, bytesWriter);
                WriteScoringSection(gameContext, bytesWriter);
                WriteGameResultSection(bytesWriter);
                WriteBookingsSection(gameContext, bytesWriter);
                WriteAwayStatsSection(gameContext, bytesWriter);
                WriteHomeStatsSection(gameContext, bytesWriter);
                WriteAwayStartersSection(gameContext, bytesWriter);
                WriteHomeStartersSection(gameContext, bytesWriter);
                WriteSoResult(gameContext, bytesWriter);
                // Taken before the using block disposes the writer.
                MainSectionBytes = bytesWriter.GetBytes();
            }

            byte[] EmptySectionBytes;
            using (var bytesWriter = new BytesWriter())
            {
                // The trailing section holds only what WriteCrlf(4) writes, yet its length still
                // goes into the header at offset 12.
                bytesWriter.WriteCrlf(4);
                EmptySectionBytes = bytesWriter.GetBytes();
            }

            // The play-by-play text is produced separately and stored right after the main
            // section.
            var plainTextSectionBytes = pbpTranslator.Translate(gameContext);

            using (var bytesWriter = new BytesWriter())
            {
                // Per the offset comments the header is 32 bytes: main length at 0, text length at
                // 4, four blank bytes, trailing length at 12, then 16 blank bytes. For a 5000-byte
                // main section and 1200 bytes of text, the text starts at 32 + 5000 = 5032 and the
                // trailing section at 6232.
                bytesWriter.WriteAsInt(MainSectionBytes.Length); // 00 - 04
                bytesWriter.WriteAsInt(plainTextSectionBytes.Length); // 04 - 08
                bytesWriter.WriteEmpty(4); // 08 - 12
                bytesWriter.WriteAsInt(EmptySectionBytes.Length); // 12 - 16
                bytesWriter.WriteEmpty(16); // 16 - 32

                // The sections are appended in the same order their lengths appear in the header,
                // which is what lets a reader locate them from the lengths alone.
                bytesWriter.WriteBytes(MainSectionBytes);
                bytesWriter.WriteBytes(plainTextSectionBytes);
                bytesWriter.WriteBytes(EmptySectionBytes);

                return bytesWriter.GetBytes();
            }
        }

        /// <summary>
        /// Writes the version tag that opens the main section.
        /// </summary>
        private void WriteVersion(int versionNumber, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString($"VERSION {versionNumber}");
        }

        /// <summary>
        /// Rules block: tag, number of halves, half length in minutes, eight blank bytes for the
        /// two fields named in the comment, extra-time half length, a blank 39-character conditions
        /// field and one closing blank.
        /// </summary>
        private void WriteRulesSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var rules = gameSetup.GetGameRules(gameContext.FixtureId);

            bytesWriter.WriteString("RULECTRL");
            bytesWriter.WriteAsShort(rules.NumberOfHalves);
            // TotalMinutes is a double, so the WriteAsShort overload chosen here handles the
            // conversion. A 45-minute half gives 45.
            bytesWriter.WriteAsShort(rules.HalfLength.TotalMinutes);

            bytesWriter.WriteEmpty(4 * 2); // RND_MIN & OT_RND_BRK

            bytesWriter.WriteAsShort(rules.ExtraTimeHalfLength.TotalMinutes);

            //CONDITIONS [39]
            bytesWriter.WriteString(string.Empty, 39);
            bytesWriter.WriteEmpty();
        }

        /// <summary>
        /// Game-details block. Details, teams, officials and the winning team are read once. The
        /// local functions capture bytesWriter so both teams are written with the same layout.
        /// </summary>
        private void WriteGameDetailsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var details = gameSetup.GetGameDetails(gameContext.FixtureId);

            var homeTeam = gameSetup.GetTeam(gameContext.FixtureId, gameContext.AwayTeamId);
            var awayTeam = gameSetup.GetTeam(gameContext.FixtureId, gameContext.HomeTeamId);
            var officials = gameSetup.GetOfficials(gameContext.FixtureId);

            var winningTeamId = gameContext.GetWinningTeamId();

            void WriteTeamNames(Team team)
            {
                // The long code is used when it has any non-whitespace text, otherwise the short
                // code. A null short code becomes an empty 9-character field.
                var teamCode = string.IsNullOrWhiteSpace(team.LongTeamCode) ? team.ShortTeamCode : team.LongTeamCode;
                bytesWriter.WriteString(teamCode ?? string.Empty, 9);
                bytesWriter.WriteEmpty();
                bytesWriter.WriteString(team.Name, 20);
                bytesWriter.WriteEmpty();
            }

            void WriteTeamRecords(Team team, TeamId teamId)
            {
                // Competition record and conference record are joined as "t1, t2" and written into
                // a single 20-character field.
                var t1 = gameContext.GetTeamCompetitionRecord(teamId, team, winningTeamId).ToAltavanFormat();
                var t2 = gameContext.GetTeamConferenceRecord(teamId, team, winningTeamId).ToAltavanFormat();

                var t = $"{t1}, {t2}";
                bytesWriter.WriteString(t, 20);
                bytesWriter.WriteEmpty();
            }

            var refCity = string.IsNullOrEmpty(details.City)
                ? details.Country
                : string.IsNullOrEmpty(details.Country)
                    ? details.City
                    : $"{details.City}, {details.Country}";

            refCity = refCity ?? string.Empty;
            var venue = details.Venue ?? string.Empty;

            var scheduledOn = details.ScheduledOn;
            var finishTime = gameContext.GameFinishTimeUtc;
            // Duration runs from the scheduled start, not an actual kickoff, to the finish. It is
            // zero when there is no finish time. It is taken before the time-zone offset is added,
            // so the offset cancels out: scheduled 15:00 and finished 16:52 give 1:52.
            var duration = finishTime.HasValue ? finishTime.Value - scheduledOn : TimeSpan.Zero;
            // Local display times are UTC plus the fixture's offset. The finish field stays empty
            // while finishTime has no value.
            var scheduledTime = details.ScheduledOn + details.TimeZoneOffsetFromUtc;
            var finishTimeString = finishTime.HasValue
                ? (finishTime.Value + details.TimeZoneOffsetFromUtc).ToPakTimeFormat()
                : string.Empty;

            // Counts regular and extra-time phases only; shootout rounds are reported separately
            // at the end of this block.
            var playedRegularAndExtraPhasesCount = gameContext.GetNumberOfPhasesPlayedExcludingShootout();

            bytesWriter.WriteString("GAMECTRL");

            WriteTeamNames(homeTeam);
            WriteTeamNames(awayTeam);

            WriteTeamRecords(homeTeam, gameContext.AwayTeamId);
            WriteTeamRecords(awayTeam, gameContext.HomeTeamId);

            // Two blank 20-character fields, each followed by a blank byte, keep the later fields
            // at their positions.
            bytesWriter.WriteString(string.Empty, 20);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(string.Empty, 20);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteEmpty(2);

            // These counts match the number of records in the later SCORING and PENALTY blocks,
            // whose own header counts are one higher.
            bytesWriter.WriteAsShort(gameContext.ScoringActions.Length); // SCORING_PLAYS
            bytesWriter.WriteEmpty(4);

            bytesWriter.WriteAsShort(gameContext.Bookings.Length); // PENALTIES
            bytesWriter.WriteEmpty(4);

            //NUM_PLAY_PER       [2] - number of phases played
            //LINE_ID            [4]
            bytesWriter.WriteAsShort(playedRegularAndExtraPhasesCount);
            bytesWriter.WriteEmpty(4);

            //STATE              [2]
            //REMARKS            [2]
            //INITIAL_LENGTH     [2]
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(2);

            //GAME_SHEET_COMM    [42]
            bytesWriter.WriteString(string.Empty, 42); //GAME_SHEET_COMM

            // Date, city, venue and the three times are fixed-width fields of 12, 20, 20, 8, 8 and
            // 8 characters, each followed by a blank byte.
            bytesWriter.WriteString(scheduledTime.ToPakDateFormat(), 12);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(refCity, 20);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(venue, 20);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(scheduledTime.ToPakTimeFormat(), 8);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(finishTimeString, 8);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteString(duration.ToPakHoursMinutesFormat(), 8);
            bytesWriter.WriteEmpty();

            //EST_TIME_GAME     [8]
            bytesWriter.WriteString(string.Empty, 8);
            bytesWriter.WriteEmpty();

            //ATTENDANCE_EST     [8]
            bytesWriter.WriteString(string.Empty, 8);
            bytesWriter.WriteEmpty();

            //CONDITIONS [50]
            var weather = details.WeatherCondition != WeatherCondition.None
                ? details.WeatherCondition.ToString()
                : string.Empty;
            bytesWriter.WriteString(weather, 50);
            bytesWriter.WriteEmpty();

            // Officials occupy six fixed 20-character slots; see WriteOfficials.
            WriteOfficials(officials, bytesWriter);

            // 31 blank bytes come before attendance, which is written as a four-byte int rather
            // than a short.
            bytesWriter.WriteEmpty(31);

            bytesWriter.WriteAsInt(details.Attendance);
            bytesWriter.WriteEmpty(6);

            // Same count as the number of records later written in the SORESULT block.
            bytesWriter.WriteAsShort(gameContext.PenaltyShootoutKicks.Length); // SHOOTOUT_ROUNDS
            bytesWriter.WriteEmpty(4 + 42); // SHOOTOUT_WINNER [4] + FILLER 42
        }

        /// <summary>
        /// Always writes exactly six 20-character name slots: four for the given officials and two
        /// that are always blank.
        /// </summary>
        private static void WriteOfficials(Official[] officials, BytesWriter bytesWriter)
        {
            void WriteOfficial(string fullName)
            {
                bytesWriter.WriteString(fullName, 20);
                bytesWriter.WriteEmpty();
            }

            var expectedNumberOfOfficials = 4;

            // Padding with four empty strings and then taking four makes the count fixed. Two
            // officials give two names and two blanks. More than four are cut to the first four in
            // array order.
            var officialsFullNamesArray =
                officials.Select(o => o.FullName())
                    .Concat(Enumerable.Repeat(string.Empty, expectedNumberOfOfficials))
                    .Take(expectedNumberOfOfficials)
                    .ToArray();

            foreach (var name in officialsFullNamesArray)
            {
                WriteOfficial(name);
            }

            WriteOfficial(string.Empty); // FCIC_Offic (FCIC_Official)
            WriteOfficial(string.Empty); // FTA_Offic (FTA_Official)
        }

        /// <summary>
        /// Line score: for each team, away first, the full-time score and then the per-half scores.
        /// Regular halves come first, then extra-time halves, in a run of six short slots. Two
        /// regular halves use two slots; adding two extra-time halves uses four.
        /// </summary>
        private static void WriteLineScoreSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var scores = gameContext.HalvesScores;
            var scoresPerHalf = scores.RegularHalvesScores.Concat(scores.ExtraTimeHalvesScores).ToArray();

            void WriteTeamScores(TeamId teamId)
            {
                var fullTime = scores.FullTimeScore.GetTeamStats(teamId);
                bytesWriter.WriteAsShort(fullTime);

                var rest = scoresPerHalf.Select(s => s.GetTeamStats(teamId));
                bytesWriter.WriteAllAsShortAndFillEmpty(rest, 6);
            }

            bytesWriter.WriteString("LINESCOR");

            // Away
            WriteTeamScores(gameContext.AwayTeamId);

            // Home
            WriteTeamScores(gameContext.HomeTeamId);
        }

        /// <summary>
        /// Team statistics block, away team first. Each of the ten statistics is written as a
        /// full-game value followed by a six-slot run of per-period values. Four of them are
        /// written as zero in every slot, which keeps the later statistics at their offsets.
        /// </summary>
        private static void WriteTeamsStatsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var bs = gameContext.FullBoxStats;

            void WriteTeamStats(TeamId teamId)
            {
                void WriteStatistic(Func<TeamBoxStats, int> getStatistic)
                {
                    // The full value comes from FullBoxStats and the parts come from each
                    // PeriodBoxStats entry in order, so a slot's position matches the period's
                    // position.
                    var full = getStatistic(bs.GetTeamBoxStats(teamId));
                    var parts = gameContext.PeriodBoxStats.Select(p => p.BoxStats.GetTeamBoxStats(teamId))
                        .Select(getStatistic);

                    bytesWriter.WriteAsShort(full);
                    bytesWriter.WriteAllAsShortAndFillEmpty(parts, 6);
                }

                WriteStatistic(b => b.TotalShots);
                WriteStatistic(b => b.SavedShots);
                WriteStatistic(b => b.TotalGoals);

                WriteStatistic(b => b.Corners);
                // team_saves
                WriteStatistic(b => 0);
                WriteStatistic(b => 0);
                // team_fouls_committed
                WriteStatistic(b => b.FoulsCommitted);
                // team_offsides
                WriteStatistic(b => b.Offsides);
                // team_carded_red_shots
                WriteStatistic(b => 0);
                // team_carded_yell_shots
                WriteStatistic(b => 0);
            }


            bytesWriter.WriteString("TEAMSTAT");

            WriteTeamStats(gameContext.AwayTeamId);
            WriteTeamStats(gameContext.HomeTeamId);
        }

        /// <summary>
        /// Goalkeeper block. It gathers every goalkeeper who played for either team and writes home
        /// keepers before away keepers. This is the opposite of the away-first order used by the
        /// line score and team stats.
        /// </summary>
        private void WriteGinsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var awayTeamId = gameContext.AwayTeamId;
            var homeTeamId = gameContext.HomeTeamId;

            var goalkeepersTeamsIdsValue = playersOnPitchAggregator.GetAllPlayedGoalKeepers(gameContext.FixtureId);

            // Map turns each team's goalkeeper ids into Player objects. Merge then adds the two
            // array lengths: one home keeper and two away keepers give 3, written as 4 because of
            // the trailing empty line.
            var allGks = goalkeepersTeamsIdsValue
                .Map(
                    (tId, playerIds) =>
                        playerIds.Select(pId => gameContext.GetPlayer(tId, pId)).ToArray());

            var allGksCount = allGks.Merge((gks1, gks2) => gks1.Length + gks2.Length);
            bytesWriter.WriteString("GINS", 8);
            bytesWriter.WriteAsShort(allGksCount + 1); // Last empty line
            bytesWriter.WriteEmpty(26);

            WriteGoalkeepersData(gameContext, homeTeamId, allGks.GetTeamValue(homeTeamId), bytesWriter);
            WriteGoalkeepersData(gameContext, awayTeamId, allGks.GetTeamValue(awayTeamId), bytesWriter);
        }

        /// <summary>
        /// One record per goalkeeper: home flag, shirt number, the phase number in which the keeper
        /// first entered, and the time spent in that same phase as minutes and seconds.
        /// </summary>
        private static void WriteGoalkeepersData(
            GameContext gameContext,
            TeamId teamId,
            IEnumerable<Player> players,
            BytesWriter bytesWriter)
        {
            foreach (var player in players)
            {
                var playTime = gameContext.GetPlayerPlayTime(teamId, player.Id);
                var initialEntryTime = playTime.GetInitialEntryGameTime();
                var phaseNumber = gameContext.GetPhaseNumber(initialEntryTime.Phase);
                var totalTimeInFinalPhase = playTime.GetTotalTimeInPhase(initialEntryTime.Phase).GameClock;

                var isHome = gameContext.HomeTeamId == teamId;
                // TotalMinutes is truncated by the cast and Seconds is the seconds component, so
                // 62.5 minutes is written as 62 and 30.
                var minutes = (int)totalTimeInFinalPhase.TotalMinutes;
                var seconds = totalTimeInFinalPhase.Seconds;

                bytesWriter.WriteEmpty(); // [1] GINS_NAME
                bytesWriter.WriteBool(isHome); // [1] GINS_HOME
                bytesWriter.WriteString(player.Number, 2); // [2] GINS_NUMBER
                bytesWriter.WriteEmpty(2 + 2 + 4); // [2] GINS_YEAR + [2] Id + [4] GINS_PEN (GINS_PENALTY)
                bytesWriter.WriteAsShort(phaseNumber); // [2] GINS_PERIOD (GINS_PHASE_GOALKEEPER)
                bytesWriter.WriteAsShort(minutes); // [2] GINS_MINUTE (GINS_MINUTES_GOALKEEPER)
                bytesWriter.WriteAsShort(seconds); // [2] GINS_SECOND (GINS_SECONDS_GOALKEEPER)
                bytesWriter.WriteEmpty(2 + 6); // [2] GINS_RESERVE (GINS_STARTER) + [6] GINS_RESERVES (GINS_STARTERS)
            }
        }

        /// <summary>
        /// Scoring block: a record count one higher than the number of scoring actions (three goals
        /// give 4), 76 blank bytes, then one record per action in GameContext order.
        /// </summary>
        private void WriteScoringSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var scoringActions = gameContext.ScoringActions;

            bytesWriter.WriteString("SCORING", 8);
            bytesWriter.WriteAsShort(scoringActions.Length + 1);
            bytesWriter.WriteEmpty(76);
            foreach (var scoringAction in scoringActions)
            {
                WriteScoringAction(gameContext, scoringAction, bytesWriter);
            }
        }

        private void WriteScoringAction(
            GameContext gameContext,
            ScoringAction scoringAction,
            BytesWriter bytesWriter)
        {
            var phaseNumber = gameContext.GetPhaseNumber(scoringAction.Phase);
            // As for goalkeepers, minutes are truncated from TotalMinutes and seconds come from
            // the Seconds component of the action time.
            var minutes = (int)scoringAction.Time.TotalMinutes;
            var seconds = scoringAction.Time.Seconds;
            // The running score right after this action, written later with away before home.
            var score = scoreCalculator.GetInGameScoreAfterAction(gameContext.FixtureId, scoringAction.Id);

            // The home flag follows the team credited with the point, not necessarily the scorer's
            // team.
            var isHome = gameContext.HomeTeamId == scoringAction.PointForTeam();

            // The goalkeeper is the one defending for GoalForTeam when the action happened. When a
            // lookup leaves a player null, the writes below put an empty 2-character number in
            // that slot.
            var goalkeeper = gameContext.GetGoalkeeperDuringActionOrDefault(scoringAction.Id, scoringAction.GoalForTeam);

            gameContext.TryGetPlayer(scoringAction.Scorer, out var scorer);
            gameContext.TryGetPlayer(scoringAction.Assist, out var assist);
            gameContext.TryGetPlayer(scoringAction.SecondAssist, out var secondAssist);
            gameContext.TryGetPlayer(goalkeeper, out var playerKeeper);

            // A season goal number is looked up only for a found scorer on a goal that is not an
            // own goal; otherwise 0 is written.
            var scorerSeasonGoalNumber =
                scorer != null && !scoringAction.IsOwnGoal()
                    ? gameContext.GetSeasonGoalNumberOfPlayer(
                        scoringAction.Scorer.TeamId,
                        scorer.Id,
                        scoringAction.Id)
                    : 0;

            // An own goal puts "TM" in the scorer slot instead of a shirt number. A missing scorer
            // leaves it empty.
            var playerWhoGotTheGoal = (scoringAction.IsOwnGoal()) ? "TM" : scorer?.Number ?? string.Empty;

            bytesWriter.WriteBool(isHome);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString(playerWhoGotTheGoal, 2);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString(assist?.Number ?? string.Empty, 2);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString(secondAssist?.Number ?? string.Empty, 2);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString(playerKeeper?.Number ?? string.Empty, 2);
            bytesWriter.WriteEmpty();

            bytesWriter.WriteAsShort(phaseNumber);
            bytesWriter.WriteAsShort(minutes);
            bytesWriter.WriteAsShort(seconds);

            bytesWriter.WriteAsShort(score.GetTeamStats(gameContext.AwayTeamId));
            bytesWriter.WriteAsShort(score.GetTeamStats(gameContext.HomeTeamId));

            bytesWriter.WriteEmpty(4);

            bytesWriter.WriteAsShort(scorerSeasonGoalNumber);

            bytesWriter.WriteEmpty(4);

            // The action's description fills the 40-character remark field, empty when null.
            bytesWriter
                .WriteString(scoringAction.Description ?? string.Empty, 40); // DESCRIPTION (GOAL_REMARK - this needs to be populated with the EVENT DESCRIPTION value)

            bytesWriter.WriteEmpty(2);
        }

        /// <summary>
        /// The result block always flags the result as final, whatever the game's state, followed
        /// by 17 blank bytes.
        /// </summary>
        private static void WriteGameResultSection(BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("GARESULT");

            //FINAL_RESULT
            bytesWriter.WriteBool(true);

            bytesWriter.WriteEmpty(17);
        }

        /// <summary>
        /// The block tagged PENALTY lists bookings. Its count is one higher than the booking count,
        /// then 20 blank bytes, then one record per booking.
        /// </summary>
        private static void WriteBookingsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            var bookings = gameContext.Bookings;

            bytesWriter.WriteString("PENALTY", 8);
            bytesWriter.WriteAsShort(bookings.Length + 1);
            bytesWriter.WriteEmpty(20);

            foreach (var booking in bookings)
            {
                WriteBookingRecord(gameContext, booking, bytesWriter);
            }
        }

        private static void WriteBookingRecord(
            GameContext gameContext,
            Booking booking,
            BytesWriter bytesWriter)
        {
            var phaseNumber = gameContext.GetPhaseNumber(booking.Phase);
            var minutes = (int)booking.Time.TotalMinutes;
            var seconds = booking.Time.Seconds;

            var isHome = booking.TeamId == gameContext.HomeTeamId;

            // When no player matches the booked team member, "TM" is written as the number, so the
            // booking is shown against the team.
            gameContext.TryGetPlayer(booking.TeamId, booking.TeamMemberId, out var player);
            bytesWriter.WriteEmpty(4); // PENALTY_TIME
            bytesWriter.WriteBool(isHome); // PENALTY_HOME
            bytesWriter.WriteEmpty(); // PENALTY FILLER
            bytesWriter.WriteString(player?.Number ?? "TM", 2); // PENALTY_NAME
            bytesWriter.WriteEmpty(2); // PENALTY_REMARK
            bytesWriter.WriteAsShort(phaseNumber);
            bytesWriter.WriteAsShort(minutes);
            bytesWriter.WriteAsShort(seconds);

            // The card type is mapped to the report's numeric code by ToPakCardType.
            bytesWriter.WriteAsShort(booking.CardType.ToPakCardType());
            bytesWriter.WriteEmpty(2); // PENALTY_FILLER
        }

        /// <summary>
        /// The away team's player and team-line stats follow this tag.
        /// </summary>
        private static void WriteAwayStatsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("VISSTAT", 8);
            WriteTeamAndPlayersStats(gameContext, gameContext.AwayTeamId, bytesWriter);
        }

        /// <summary>
        /// The home team's player and team-line stats follow this tag.
        /// </summary>
        private static void WriteHomeStatsSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("HOMESTAT", 8);
            WriteTeamAndPlayersStats(gameContext, gameContext.HomeTeamId, bytesWriter);
        }

        /// <summary>
        /// The line count is the number of player rows plus one team row, which is written last.
        /// Fourteen players give 15.
        /// </summary>
        private static void WriteTeamAndPlayersStats(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
        {
            var stats = gameContext.FullBoxStats.GetTeamBoxStats(teamId).PlayersStats;

            var playersCount = stats.Length;
            var linesToWrite = playersCount + 1; //All player lines + 1 root team line

            bytesWriter.WriteAsShort(linesToWrite);

            foreach (var playerStats in stats)
            {
                WritePlayerStats(gameContext, teamId, playerStats, bytesWriter);
            }

            WriteTeamStats(gameContext, teamId, bytesWriter);
        }

        /// <summary>
        /// One fixed-layout player row. The field order and every blank run must line up with
        /// WriteTeamStats, which writes the team row in the same layout.
        /// </summary>
        private static void WritePlayerStats(
            GameContext gameContext,
            TeamId teamId,
            PlayerStats playerStats,
            BytesWriter bytesWriter)
        {
            var player = gameContext.GetPlayer(teamId, playerStats.PlayerId);
            var playTime = gameContext.GetPlayerPlayTime(teamId, player.Id);

            var totalGoalkeeperTime = playTime.GetTotalTimeAsGoalkeeper().GameClock;
            var playedAsGoalkeeper = gameContext.PlayedAsGoalkeeper(teamId, player.Id);
            var totalTimePlayed = playTime.GetTotalTime().GameClock;
            // A bool flag turned into a count, so this field is at most 1 per player.
            var numberOfWinningGoals = gameContext.PlayerScoredWinningGoal(teamId, player.Id) ? 1 : 0;
            // Counts this player's goals, excluding own goals, in phases of type ExtraTime.
            var numberOfThirdPhaseGoals =
                CountGoalsForPlayer(p => p.Phase.Type == PhaseType.ExtraTime);
            // A goal counts as unassisted only when both the assist and the second assist are
            // null.
            var numberOfUnassistedGoals =
                CountGoalsForPlayer(p => p.Assist == null && p.SecondAssist == null);
            var shootoutGoals = gameContext.ScoringActions
                .Take(1)
                .Where(s => !s.IsOwnGoal())
                .Count(s => s.Scorer?.TeamId == teamId && s.Scorer?.PlayerId == player.Id);

            // This local function is declared after its first use, which C# allows. It captures
            // teamId and player, and its own-goal and scorer filters come before the caller's
            // predicate.
            int CountGoalsForPlayer(Func<ScoringAction, bool> predicate)
            {
                return gameContext.ScoringActions
                    .Where(s => !s.IsOwnGoal())
                    .Where(s => s.Scorer?.TeamId == teamId && s.Scorer?.PlayerId == player.Id)
                    .Count(predicate);
            }

            // One TeamBoxStats per period, in PeriodBoxStats order, which fixes the slot order of
            // the per-period arrays below.
            TeamBoxStats[] teamBoxStatsByPeriodArray = gameContext.PeriodBoxStats
                .Select(b => b.BoxStats.GetTeamBoxStats(teamId)).ToArray();

            // Despite its name it returns one value per period, not a total. Each period's stats
            // must contain a row for this player, or First throws InvalidOperationException.
            int[] Sum(Func<PlayerStats, int> selector)
            {
                return teamBoxStatsByPeriodArray
                    .Select(b => b.PlayersStats.First(p => p.PlayerId == player.Id))
                    .Select(selector).ToArray();
            }

            var goalsAgainstByPeriodArray = Sum(p => p.GoalsAgainst);
            var savesByPeriodArray = Sum(p => p.Saves);

            // 1 when the team conceded nothing over the whole game. It is written only when the
            // player played in goal.
            var cleanSheets = gameContext.FullBoxStats.GetTeamBoxStats(teamId).GoalsAgainst == 0 ? 1 : 0; // GK_SHUTOUTS

            bytesWriter.WriteString(player.FullNameStartingSurnameWithSeparator(), 20); //NAME
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString(player.Number, 2); //NUMBER
            bytesWriter.WriteEmpty();
            // F_ON is true when the player has an initial entry time, meaning they got onto the
            // pitch. STARTER comes from the lineup flag.
            bytesWriter.WriteBool(playTime.GetInitialEntryGameTime() != null); //F_ON
            bytesWriter.WriteBool(player.IsStarter); //STARTER
            bytesWriter
                .WriteEmpty(6); // CAPTAIN [2] + FILLER1 [2] // RECORD_TYPE [2] // GK // GK // SORT_ORDER

            bytesWriter.WriteAsShort(playerStats.TotalShots);
            bytesWriter.WriteAsShort(playerStats.ShotOnGoal);
            bytesWriter.WriteAsShort(playerStats.ScoredGoals);
            bytesWriter.WriteAsShort(playerStats.Assists);
            bytesWriter.WriteAsShort(playerStats.GetHatTricksCount());
            bytesWriter.WriteEmpty(2); // TRIPLE_PASS
            bytesWriter.WriteAsShort(playerStats.PenaltyKicks);

            bytesWriter.WriteEmpty(8);

            bytesWriter.WriteAsShort(numberOfWinningGoals);

            bytesWriter.WriteEmpty(2); // PERIOD (GOAL_PERIOD)

            bytesWriter.WriteAsShort(numberOfThirdPhaseGoals);
            bytesWriter.WriteAsShort(shootoutGoals); // SHO_GOALS
            bytesWriter.WriteAsShort(numberOfUnassistedGoals); // ASSIST_GOAL

            bytesWriter.WriteAsShort(playerStats.PenaltyGoals);

            bytesWriter.WriteEmpty(6 + 4 + 1 + 1); // A6 + A7 + A8 + FILLER1

            // Total cards is yellow plus red, followed by each kind separately.
            bytesWriter.WriteAsShort(playerStats.AllYellowCards + playerStats.RedCards);
            bytesWriter.WriteAsShort(playerStats.AllYellowCards);
            bytesWriter.WriteAsShort(playerStats.RedCards);
            bytesWriter.WriteAsShort(playerStats.FoulsCommitted);

            bytesWriter.WriteEmpty(14);

            // Goalkeeper time is written as whole minutes and the seconds component, the same way
            // as other times.
            bytesWriter.WriteAsShort(totalGoalkeeperTime.TotalMinutes);
            bytesWriter.WriteAsShort(totalGoalkeeperTime.Seconds);

            bytesWriter.WriteAsShort(playerStats.GoalsAgainst);

            // Per-period goals against and saves each fill a six-slot run, ordered like
            // teamBoxStatsByPeriodArray.
            bytesWriter.WriteAllAsShortAndFillEmpty(goalsAgainstByPeriodArray, 6);

            bytesWriter.WriteAsShort(playerStats.Saves);

            bytesWriter.WriteAllAsShortAndFillEmpty(savesByPeriodArray, 6);

            bytesWriter.WriteEmpty(2 + 2 + 2 + 6);

            bytesWriter.WriteAsShort(playedAsGoalkeeper ? cleanSheets : 0);

            bytesWriter.WriteEmpty(2 + 2);

            bytesWriter.WriteAsShort(playerStats.ShotsFaced);

            bytesWriter.WriteEmpty(2 + 2 + 1 + 1);

            // Minutes and seconds played sit in separate fields with ten blank bytes between them.
            bytesWriter.WriteAsShort(totalTimePlayed.TotalMinutes);

            bytesWriter.WriteEmpty(10);

            bytesWriter.WriteAsShort(totalTimePlayed.Seconds);
            bytesWriter.WriteEmpty(2);
        }

        /// <summary>
        /// Team row, written as a player-style row named "TEAM" with number "TM", on the pitch but
        /// not a starter. Counting values are what the team total holds beyond the sum of its
        /// player rows: 12 team shots against 10 summed over players gives 2.
        /// </summary>
        private static void WriteTeamStats(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
        {
            var teamBoxStats = gameContext.FullBoxStats.GetTeamBoxStats(teamId);

            // Counts scoring plays credited to this team that have no scorer or are own goals,
            // meaning goals not already counted in any player row.
            int CountScoringPlays(Func<ScoringAction, bool> predicate)
            {
                return gameContext.ScoringActions.Where(s => s.PointForTeam() == teamId && (s.Scorer == null ||
                                                             s.IsOwnGoal())).Where(predicate).Count();
            }

            int Sum(Func<PlayerStats, int> selector)
            {
                return teamBoxStats.PlayersStats.Select(selector).Sum();
            }

            var numberOfThirdPhaseGoals = CountScoringPlays(p => p.Phase.Type == PhaseType.ExtraTime);
            var numberOfUnassistedGoals = CountScoringPlays(p => p.Assist == null && p.SecondAssist == null);
            var shootoutGoals = gameContext.ScoringActions.Take(1)
                .Where(s => s.PointForTeam() == teamId && s.Scorer == null).Count();
            var numberOfWinningGoals = gameContext.TeamScoredWinningGoal(teamId) ? 1 : 0;

            var teamOnlyShots = teamBoxStats.TotalShots - Sum(p => p.TotalShots);
            var teamOwnDepartmentShot = teamBoxStats.ShotOnGoal - Sum(p => p.ShotOnGoal);
            // Own goals in this team's favour are added to the unassigned goals. A team total of 3
            // against 2 in player rows, plus 1 own goal for, gives 2.
            var teamOwnDepartmentGoals = teamBoxStats.ScoredGoals - Sum(p => p.ScoredGoals) +
                                         teamBoxStats.OwnGoalsFor;
            var teamOwnDepartmentPenaltyKicks = teamBoxStats.PenaltyKicks - Sum(p => p.PenaltyKicks);
            var teamOwnDepartmentPenaltyGoals = teamBoxStats.PenaltyGoals - Sum(p => p.PenaltyGoals);
            var yellowCards = teamBoxStats.AllYellowCards - Sum(p => p.AllYellowCards);
            var redCards = teamBoxStats.RedCards - Sum(p => p.RedCards);
            // A clean sheet for the team is 1 when its full-game goals against is 0.
            var cleanSheets = teamBoxStats.GoalsAgainst == 0 ? 1 : 0;

            bytesWriter.WriteString("TEAM", 20);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteString("TM", 2);
            bytesWriter.WriteEmpty();
            bytesWriter.WriteBool(true);
            bytesWriter.WriteBool(false);
            bytesWriter.WriteEmpty(6);
            bytesWriter.WriteAsShort(teamOnlyShots);
            bytesWriter.WriteAsShort(teamOwnDepartmentShot);
            bytesWriter.WriteAsShort(teamOwnDepartmentGoals);

            bytesWriter.WriteEmpty(2 + 2 + 2);

            bytesWriter.WriteAsShort(teamOwnDepartmentPenaltyKicks);

            bytesWriter.WriteEmpty(8);

            bytesWriter.WriteAsShort(numberOfWinningGoals);

            bytesWriter.WriteEmpty(2);

            bytesWriter.WriteAsShort(numberOfThirdPhaseGoals);
            bytesWriter.WriteAsShort(shootoutGoals);
            bytesWriter.WriteAsShort(numberOfUnassistedGoals);
            bytesWriter.WriteAsShort(teamOwnDepartmentPenaltyGoals);

            bytesWriter.WriteEmpty(12);

            bytesWriter.WriteAsShort(yellowCards + redCards);
            bytesWriter.WriteAsShort(yellowCards);
            bytesWriter.WriteAsShort(redCards);
            bytesWriter.WriteAsShort(teamBoxStats.TeamFoulsCommitted);

            // These blank runs take the places of the player row's goalkeeper minutes, seconds and
            // goals against, so the following fields keep their offsets.
            bytesWriter.WriteEmpty(14);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(2);
            // The goalkeeper per-period runs are written from empty arrays and the saves total is
            // zero, so the team row carries no goalkeeper figures.
            bytesWriter.WriteAllAsShortAndFillEmpty(new int[0], 6);
            bytesWriter.WriteAsShort(0); // GK_SAVES

            bytesWriter.WriteAllAsShortAndFillEmpty(new int[0], 6); // GK_SAVES_BY_Phase

            bytesWriter.WriteEmpty(2 + 2 + 2 + 6);

            bytesWriter.WriteAsShort(cleanSheets);

            bytesWriter.WriteEmpty(4);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(6);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(10);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteEmpty(2);
        }

        /// <summary>
        /// Away starters, written before the home starters.
        /// </summary>
        private static void WriteAwayStartersSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("VSTARTER", 8);
            WriteTeamStarters(gameContext, gameContext.AwayTeamId, bytesWriter);
        }

        /// <summary>
        /// Home starters, the last lineup block before the shootout results.
        /// </summary>
        private static void WriteHomeStartersSection(GameContext gameContext, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("HSTARTER", 8);
            WriteTeamStarters(gameContext, gameContext.HomeTeamId, bytesWriter);
        }

        /// <summary>
        /// Writes eleven starter slots, each a 2-character number and a 4-character position with a
        /// blank byte after each. PlayingPosition.None gives an empty position; any other position
        /// is its enum name in upper case.
        /// </summary>
        private static void WriteTeamStarters(GameContext gameContext, TeamId teamId, BytesWriter bytesWriter)
        {
            void WriteNumberAndPosition(string number, string position)
            {
                bytesWriter.WriteString(number, 2);
                bytesWriter.WriteEmpty();

                bytesWriter.WriteString(position, 4);
                bytesWriter.WriteEmpty();
            }

            var starters = gameContext.GetStarters(teamId);
            foreach (var starter in starters)
            {
                var position = starter.Position.ToAltavanPosition();
                var positionString = position == Publishing.Model.PlayingPosition.None
                    ? string.Empty
                    : position.ToString().ToUpper();

                WriteNumberAndPosition(starter.Number, positionString);
            }

            // Nine starters leave two blank slots. With more than eleven the count is negative,
            // the loop does not run, and every starter has already been written.
            var missingStartersCount = 11 - starters.Length;
            for (var i = 0; i < missingStartersCount; i++)
            {
                WriteNumberAndPosition(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Shootout block: a count one higher than the number of kicks, eight blank bytes, then per
        /// kick the home flag, the taker's number (empty when not found) and an outcome code.
        /// </summary>
        private static void WriteSoResult(GameContext gameContext, BytesWriter bytesWriter)
        {
            bytesWriter.WriteString("SORESULT");
            bytesWriter.WriteAsShort(gameContext.PenaltyShootoutKicks.Length + 1);
            bytesWriter.WriteEmpty(4 + 4);
            foreach (var penaltyShootoutKick in gameContext.PenaltyShootoutKicks)
            {
                var isHome = penaltyShootoutKick.Team == gameContext.HomeTeamId;
                gameContext.TryGetPlayer(penaltyShootoutKick.Team, penaltyShootoutKick.PlayerId, out var player);
                var playerNumber = player?.Number ?? string.Empty;
                // No outcome yet gives 0, a saved kick gives 2, and any other recorded outcome
                // gives 1. WasSaved is read only when Outcome has a value.
                var scored = penaltyShootoutKick.Outcome.HasValue
                    ? penaltyShootoutKick.WasSaved ? 2 : 1
                    : 0;

                bytesWriter.WriteBool(isHome);
                bytesWriter.WriteEmpty();
                bytesWriter.WriteString(playerNumber, 2);
                bytesWriter.WriteEmpty(2);
                bytesWriter.WriteAsShort(scored);
            }
        }
    }
}
