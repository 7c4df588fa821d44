/*
 * Turns the aggregated state of an ice-hockey game into the XmlGame model used for XML publishing.
 * GetGame is the only public entry point, and it fills each section of the document by calling one
 * private translator for that section. Those translators only read their inputs and build new
 * model objects. Home and visitor are resolved throughout by comparing a team's TeamId or
 * TeamAdvantage with the box score's home and away teams. The play-by-play builder is the one
 * stateful step: it carries a single running sequence number through regular plays, shootout
 * attempts and overtime plays, so numbering stays continuous across them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.DateProviders;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.GoalieChanges;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.NonPlayingPlayers;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Shootouts;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Stars;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Statuses;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Timeouts;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;

using ActionType = QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models.ActionType;
using PeriodType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.PeriodType;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    using Scoreboard = QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards.Scoreboard;
    using Team = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Team;
    using Player = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Player;

    /// <summary>
    /// Every member is static and keeps no state between calls, so a result depends only on the
    /// arguments plus the UTC time that GetGame stamps.
    /// </summary>
    public static class XmlTranslator
    {
        /// <summary>
        /// Builds the complete XmlGame from already-aggregated inputs. matchMetadata must not be
        /// null because its MatchId becomes the venue's GameId. shootoutAction may be null, and
        /// then there are no shootout shots and no shootout plays.
        /// </summary>
        public static XmlGame GetGame(
            GameInfoValue gameInfoValue,
            AggregatedRuleset ruleset,
            BoxScore boxScore,
            IReadOnlyList<AggregatedGoalieSubstitution> goalieSubstitutions,
            IReadOnlyList<AggregatedPenalty> penalties,
            IReadOnlyList<AggregatedPenaltyShot> penaltyShots,
            IReadOnlyList<AggregatedGoal> goals,
            IReadOnlyList<AggregatedPlayBase> plays,
            Scoreboard scoreboard,
            IEnumerable<TimeoutAction> timeoutActions,
            ShootoutAction shootoutAction,
            IReadOnlyDictionary<Guid, GoaliesOnIce> goaliesOnIce,
            MatchMetadata matchMetadata)
        {
            // Source and Version are fixed strings, and GeneratedDate is the provider's current
            // UTC time, so two calls with the same input differ only there. XmlGoalTranslator
            // builds Scores from both goals and penalty shots. The same shootoutAction feeds
            // ShootoutShots and PlayByPlay, so both list the same attempts in the same order.
            return new XmlGame
            {
                Source = "Ice-Hockey LiveStats In-Arena Tool",
                Version = "1",
                GeneratedDate = DateTimeProvider.UtcNow,
                Venue = TranslateVenue(gameInfoValue, ruleset, boxScore, matchMetadata.MatchId),
                Stars = TranslateStars(boxScore),
                Status = TranslateStatus(gameInfoValue, scoreboard),
                Teams = TranslateTeams(boxScore),
                Scores = XmlGoalTranslator.Translate(goals, penaltyShots),
                Penalties = TranslatePenalties(penalties),
                GoalieChanges = TranslateSubstitutions(goalieSubstitutions),
                PenaltyShots = TranslatePenaltyShots(penaltyShots),
                ShootoutShots = TranslateShootoutShots(boxScore, shootoutAction),
                Timeouts = TranslateTimeouts(boxScore, timeoutActions),
                TeamsNotPlayingPlayers = TeamsNotPlayingPlayers(null),
                PlayByPlay = TranslatePlayByPlay(plays, boxScore, shootoutAction, goaliesOnIce, scoreboard)
            };
        }

        /// <summary>
        /// Builds one XmlTeam per box-score team with record, line score, lineups, team totals and
        /// per-player summaries. The period count comes from GoalsPerPeriod.Length. The per-period
        /// arrays for shots, saves, penalties, face-offs and power plays are indexed over the same
        /// range, so each must be at least that long or an IndexOutOfRangeException is thrown. With
        /// three periods, PeriodStatistics gets entries numbered 1, 2 and 3, and Line is the goals
        /// joined by commas, such as "1,0,2".
        /// </summary>
        private static XmlTeam[] TranslateTeams(BoxScore boxScore)
        {
            // Teams are sorted by the numeric value of TeamAdvantage. Record is the overall record
            // alone. For a conference game that is not an exhibition, it is the overall record and
            // then the conference record, joined by ", ", for example "10-5-2, 4-1-0". Lineups
            // take active, non-team players that have a lineup, grouped per lineup and ordered by
            // its integer value. Team goalie TimePlayed is the sum of every goalie's time on ice,
            // so 40:00 and 20:00 give 60:00. Rank, games played and games started are fixed at 0
            // at team level.
            return new[] {boxScore.TeamOne, boxScore.TeamTwo}
                .OrderBy(x => x.TeamAdvantage)
                .Select(x => new XmlTeam
                {
                    Name = x.Name,
                    Rank = 0,
                    HomeAway = TeamAdvantageTranslator.Translate(x.TeamAdvantage),
                    TeamShortCode = x.ShortCode,
                    TeamCode = TeamExternalIdTranslator.Translate(x.ExternalId),
                    Record = boxScore.GameDetails.IsConferenceGame && !x.IsExhibitionGame
                        ? TranslateRecord(x.OverallStatistics.GetMatchStatistics(x.MatchOutcome, x.IsExhibitionGame)) + ", " + TranslateRecord(x.ConferenceStatistics.GetMatchStatistics(x.MatchOutcome, x.IsExhibitionGame))
                        : TranslateRecord(x.OverallStatistics.GetMatchStatistics(x.MatchOutcome, x.IsExhibitionGame)),
                    LineScore = new()
                    {
                        Score = x.Goals,
                        Line = string.Join(",", x.GoalsPerPeriod),
                        PeriodsCount = x.GoalsPerPeriod.Length,
                        ShotLine = string.Join(",", x.ShotsOnGoalPerPeriod),
                        Shots = x.ShotsOnGoal,
                        PeriodStatistics = Enumerable.Range(0, x.GoalsPerPeriod.Length).Select(periodIndex => new XmlPeriodStatistics
                        {
                            PeriodNumber = periodIndex + 1,
                            Shots = x.ShotsOnGoalPerPeriod[periodIndex],
                            Saves = x.SavesPerPeriod[periodIndex],
                            Score = x.GoalsPerPeriod[periodIndex],
                            PenaltyMinutes = x.PenaltyMinutesPerPeriod[periodIndex],
                            Penalties = x.PenaltiesPerPeriod[periodIndex],
                            FaceOffWon = x.FaceOffsWonPerPeriod[periodIndex],
                            PowerPlayAttempts = x.PowerPlayOpportunitiesPerPeriod[periodIndex],
                            PowerPlayGoals = x.PowerPlayGoalsPerPeriod[periodIndex],
                        }).ToArray()
                    },
                    Lineups = x.Players.Values
                        .Where(player => player.IsActive && !player.IsTeamPlayer && player.Lineup.HasValue)
                        .GroupBy(player => player.Lineup!.Value)
                        .Select(playerLineup => new XmlLineup
                        {
                            SequenceNumber = playerLineup.Key.ToInt(),
                            Players = playerLineup.ToList()
                        })
                        .OrderBy(y => y.SequenceNumber)
                        .ToArray(),
                    Totals = new()
                    {
                        GoalieSummary = new()
                        {
                            SavesCount = x.Saves,
                            TimePlayed = TimeSpanTranslator.ToGameClockString(new TimeSpan(x.Goalies.Values.Sum(goalie => goalie.TimeOnIce.Ticks))),
                            AllowedGoalsCount = x.GoalsAllowed,
                            GamesPlayedCount = 0,
                            GamesStartedCount = 0,
                            SaveByPeriod = x.SavesPerPeriod,
                            AllowedShootoutGoalsCount = x.ShootoutGoalsAllowed,
                            AllowedEmptyNetGoalsCount = x.EmptyNetGoalsAllowed,
                            AllowedPenaltyShotGoalsCount = x.PenaltyShotsAllowed,
                            AllowedPowerPlayGoalsCount = x.PowerPlayGoalsAllowed,
                            AllowedShortHandedGoalsCount = x.ShortHandedGoalsAllowed
                        },
                        GoalsSummary = new()
                        {
                            PowerPlayGoals = x.PowerPlayGoals,
                            ShortHandedGoals = x.ShortHandedGoals,
                            EmptyNetGoals = x.EmptyNetGoals,
                            FirstGoals = x.FirstGoals,
                            GameTyingGoals = x.GameTyingGoals,
                            GameWinningGoals = x.GameWinningGoals,
                            HatTricks = x.HatTrickGoals,
                            OvertimeGoals = x.OverTimeGoals,
                            ShootoutGoals = x.ShootoutGoals,
                            UnassistedGoals = x.UnassistedGoals,
                        },
                        MiscSummary = new()
                        {
                            BlocksCount = x.Blocks,
                            FaceOffLostCount = x.FaceOffsLost,
                            FaceOffsWonCount = x.FaceOffsWon,
                            Minus = x.OnIceMinus,
                            Plus = x.OnIcePlus
                        },
                        PenaltiesSummary = new()
                        {
                            Minutes = x.PenaltyMinutes,
                            PenaltiesCount = x.Penalties,
                            MinorPenaltiesCount = x.MinorPenalties,
                            MajorPenaltiesCount = x.MajorPenalties,
                            MisconductPenaltiesCount = x.Misconducts,
                            GameMisconductPenaltiesCount = x.GameMisconducts,
                            DisqualificationPenaltiesCount = x.Disqualifications
                        },
                        PowerPlaySummary = new()
                        {
                            PowerPlayGoalsCount = x.PowerPlayGoals,
                            PowerPlayOpportunitiesCount = x.PowerPlayOpportunities
                        },
                        ShotsSummary = new()
                        {
                            Goals = x.Goals,
                            Assists = x.Assists,
                            PenaltyShotGoals = x.PenaltyShotGoals,
                            PenaltyShotsAttempts = x.PenaltyShotsOnGoal,
                            Points = x.Points,
                            ShotsOnGoal = x.ShotsOnGoal,
                            ShotsOnGoalByPeriod = x.ShotsOnGoalPerPeriod,
                        }
                    },
                    Players = x.Players.Values.Select(player =>
                    {
                        // Name and CheckName get the same surname-first formatted name.
                        var xmlPlayer = new XmlPlayer
                        {
                            Name = PersonNameTranslator.FullNameStartingSurnameWithSeparator(player.FirstName, player.LastName),
                            CheckName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(player.FirstName, player.LastName)
                        };

                        // The player's shot, penalty and misc summaries mirror the team totals
                        // field for field, but are read from the player instead of the team.
                        xmlPlayer.ShotsSummary = new()
                        {
                            Goals = player.Goals,
                            Assists = player.Assists,
                            PenaltyShotGoals = player.PenaltyShotGoals,
                            PenaltyShotsAttempts = player.PenaltyShotsOnGoal,
                            Points = player.Points,
                            ShotsOnGoal = player.ShotsOnGoal,
                            ShotsOnGoalByPeriod = player.ShotsOnGoalPerPeriod,
                        };

                        xmlPlayer.PenaltiesSummary = new()
                        {
                            Minutes = player.PenaltyMinutes,
                            PenaltiesCount = player.Penalties,
                            MinorPenaltiesCount = player.MinorPenalties,
                            MajorPenaltiesCount = player.MajorPenalties,
                            MisconductPenaltiesCount = player.Misconducts,
                            GameMisconductPenaltiesCount = player.GameMisconducts,
                            DisqualificationPenaltiesCount = player.Disqualifications
                        };

                        xmlPlayer.JerseyNumber = player.JerseyNumber;

                        xmlPlayer.MiscSummary = new()
                        {
                            BlocksCount = player.Blocks,
                            FaceOffLostCount = player.FaceOffsLost,
                            FaceOffsWonCount = player.FaceOffsWon,
                            Minus = player.OnIceMinus,
                            Plus = player.OnIcePlus
                        };

                        // Only goalies get a goalie summary; other positions get null. The
                        // player's PlayerId must be a key in the team's Goalies, otherwise a
                        // KeyNotFoundException is thrown. At most one of Win, Loss and Draw is
                        // filled. The team's MatchOutcome chooses which one, and only when this
                        // goalie is the goalie on record. It holds the goalie's season record as
                        // wins-losses-draws. A goalie who played but was not on record gets all
                        // three as null.
                        xmlPlayer.GoalieSummary = player.Position != PlayerPosition.Goalie
                            ? null
                            : new()
                            {
                                SavesCount = x.Goalies[player.PlayerId].Saves,
                                TimePlayed = TimeSpanTranslator.ToGameClockString(x.Goalies[player.PlayerId].TimeOnIce),
                                AllowedGoalsCount = x.Goalies[player.PlayerId].GoalsAllowed,
                                GamesPlayedCount = player.IsActive && player.Participated ? 1 : 0,
                                GamesStartedCount = player.IsStarter ? 1 : 0,
                                SaveByPeriod = x.Goalies[player.PlayerId].SavesPerPeriod,
                                AllowedShootoutGoalsCount = x.Goalies[player.PlayerId].ShootoutGoalsAllowed,
                                AllowedEmptyNetGoalsCount = x.Goalies[player.PlayerId].EmptyNetGoalsAllowed,
                                AllowedPenaltyShotGoalsCount = x.Goalies[player.PlayerId].PenaltyShotsAllowed,
                                AllowedPowerPlayGoalsCount = x.Goalies[player.PlayerId].PowerPlayGoalsAllowed,
                                AllowedShortHandedGoalsCount = x.Goalies[player.PlayerId].ShortHandedGoalsAllowed,
                                Win = x.Goalies[player.PlayerId].IsGoalieOnRecord && x.MatchOutcome == MatchOutcome.Win
                                    ? TranslateRecord(player.SeasonStatistics.GetMatchStatistics(x.MatchOutcome))
                                    : null,
                                Loss = x.Goalies[player.PlayerId].IsGoalieOnRecord && x.MatchOutcome == MatchOutcome.Lose
                                    ? TranslateRecord(player.SeasonStatistics.GetMatchStatistics(x.MatchOutcome))
                                    : null,
                                Draw = x.Goalies[player.PlayerId].IsGoalieOnRecord && x.MatchOutcome == MatchOutcome.Draw
                                    ? TranslateRecord(player.SeasonStatistics.GetMatchStatistics(x.MatchOutcome))
                                    : null
                            };

                        // Goal categories use the same field mapping as the team's GoalsSummary,
                        // read from the player.
                        xmlPlayer.GoalsSummary = new()
                        {
                            PowerPlayGoals = player.PowerPlayGoals,
                            ShortHandedGoals = player.ShortHandedGoals,
                            EmptyNetGoals = player.EmptyNetGoals,
                            FirstGoals = player.FirstGoals,
                            GameTyingGoals = player.GameTyingGoals,
                            GameWinningGoals = player.GameWinningGoals,
                            HatTricks = player.HatTrickGoals,
                            OvertimeGoals = player.OverTimeGoals,
                            ShootoutGoals = player.ShootoutGoals,
                            UnassistedGoals = player.UnassistedGoals,
                        };
                        // A player counts as having played only when both active and participated,
                        // and as started only when marked as a starter. Each value is 1 or 0 for
                        // this single game, matching the counts in the goalie summary.
                        xmlPlayer.GamesPlayed = player.IsActive && player.Participated ? 1 : 0;
                        xmlPlayer.GamesStarted = player.IsStarter ? 1 : 0;
                        return xmlPlayer;
                    }).ToArray()
                })
                .ToArray();
        }

        /// <summary>
        /// Formats a record as wins-losses-draws with no padding; 7 wins, 3 losses and 1 draw give
        /// "7-3-1".
        /// </summary>
        private static string TranslateRecord(MatchStatistics matchStatistics)
        {
            return $"{matchStatistics.Wins}-{matchStatistics.Losses}-{matchStatistics.Draws}";
        }

        /// <summary>
        /// The current period and clock come from the live scoreboard, while completion comes from
        /// the game info's finalized flag, so an expired clock alone does not mark the game as
        /// completed.
        /// </summary>
        private static XmlStatus TranslateStatus(GameInfoValue gameInfoValue, Scoreboard scoreboard) => new()
        {
            CompletedGame = BoolTranslator.ToYesNo(gameInfoValue.IsFinalized),
            CurrentPeriod = scoreboard.Period.SequenceNumber,
            GameClock = TimeSpanTranslator.ToGameClockString(scoreboard.Clock.GameClock)
        };

        /// <summary>
        /// Home and away ids are the teams' short codes, not their external ids. LeagueGame follows
        /// the conference flag and NeutralGame follows the neutral-venue flag. PostSeasonGame and
        /// Sellout are always No.
        /// </summary>
        private static XmlVenue TranslateVenue(GameInfoValue gameInfoValue, AggregatedRuleset ruleset, BoxScore boxScore, int matchId) => new()
        {
            Attendance = gameInfoValue.Attendance,
            Location = gameInfoValue.GameLocation,
            Officials = TranslateOfficials(gameInfoValue),
            Rules = TranslateRuleset(ruleset),
            GameId = matchId,
            ScheduledOn = gameInfoValue.GameScheduledOnLocal,
            GameEndTime = gameInfoValue.GameEndTimeLocal,
            AwayTeamId = boxScore.AwayTeam.ShortCode,
            AwayTeamName = boxScore.AwayTeam.Name,
            HomeTeamId = boxScore.HomeTeam.ShortCode,
            HomeTeamName = boxScore.HomeTeam.Name,
            LeagueGame = boxScore.GameDetails.IsConferenceGame ? XmlYesNo.Yes : XmlYesNo.No,
            NeutralGame = boxScore.GameDetails.IsNeutralVenue ? XmlYesNo.Yes : XmlYesNo.No,
            PostSeasonGame = XmlYesNo.No,
            Sellout = XmlYesNo.No
        };

        /// <summary>
        /// Copies rule lengths and period counts one to one; no unit conversion happens here.
        /// </summary>
        private static XmlRules TranslateRuleset(AggregatedRuleset ruleset) => new()
        {
            MajorPenaltyLength = ruleset.PenaltyMajorMinutes,
            MinorPenaltyLength = ruleset.PenaltyMinorMinutes,
            TenMinuteMisconductPenaltyLength = ruleset.PenaltyMisconductMinutes,
            GameMisconductPenaltyLength = ruleset.PenaltyGameMisconductMinutes,
            DisqualificationPenaltyLength = ruleset.PenaltyDisqualificationMinutes,
            RegulationPeriodsCount = ruleset.NumberOfRegularPeriods,
            RegulationPeriodsLength = ruleset.RegularPeriodLengthMinutes,
            OvertimePeriodsLength = ruleset.OvertimePeriodLengthMinutes
        };

        /// <summary>
        /// Keeps the order of the game info's officials. Names go through
        /// PersonNameTranslator.FullName rather than the surname-first variant used for players.
        /// </summary>
        private static XmlOfficial[] TranslateOfficials(GameInfoValue gameInfoValue)
        {
            return gameInfoValue.Officials
                .Select(x => new XmlOfficial
                {
                    Name = PersonNameTranslator.FullName(x.FirstName, x.LastName),
                    Title = OfficialRoleTranslator.Translate(x.Role)
                })
                .ToArray();
        }

        /// <summary>
        /// Groups plays into periods and numbers them. Non-overtime plays are numbered from 0 by
        /// their index after filtering, then grouped by period in the order periods first appear.
        /// Shootout attempts, and then overtime plays, go into one extra period and continue the
        /// numbering. Finally a score line from the scoreboard is appended to the last period.
        /// </summary>
        private static XmlPlayByPlay TranslatePlayByPlay(
            IReadOnlyCollection<AggregatedPlayBase> plays,
            BoxScore boxScore,
            ShootoutAction? shootout,
            IReadOnlyDictionary<Guid, GoaliesOnIce> goaliesOnIce,
            Scoreboard scoreboard)
        {
            // Starts at -1 so that, when there are no non-overtime plays, the first shootout or
            // overtime play, pre-incremented from here, gets 0.
            var lastPlaySequenceNumber = -1;
            // The lambda writes lastPlaySequenceNumber as a side effect and runs only when ToList
            // enumerates the query, so the variable holds the last index once this statement
            // completes. The index is counted after the overtime filter, so regular plays are
            // numbered 0, 1, 2 without gaps. A score entry that GetPlay yields after a goal
            // carries the same period number, so it lands in that play's group.
            var periodsPlayByPlays = plays
                .Where(x => x.PeriodType != PeriodType.Overtime)
                .SelectMany((x, i) =>
                {
                    lastPlaySequenceNumber = i;
                    return GetPlay(x, lastPlaySequenceNumber, boxScore);
                })
                .GroupBy(x => x.PeriodSequenceNumber)
                .Select(x => new XmlPeriodPlayByPlay
                {
                    PeriodNumber = x.Key.ToString(),
                    Plays = x.ToArray()
                })
                .ToList();
            // This is the last group's label, or null when there are no non-overtime plays. A null
            // or non-numeric label makes TryParse fail, and the extra period then reuses that
            // label unchanged.
            var lastPeriodNumber = periodsPlayByPlays.LastOrDefault()?.PeriodNumber;
            var isValidPeriodNumber = int.TryParse(lastPeriodNumber, out var periodNumberValue);
            // Passed by ref so shootout attempts continue from the last regular number. If the
            // last regular play had number 41, the attempts get 42, 43 and so on, and the variable
            // ends at the last attempt's number.
            var shootoutPlays = GetShootoutPlays(ref lastPlaySequenceNumber, boxScore, shootout, goaliesOnIce);
            XmlPeriodPlayByPlay? shootoutPlay = null;
            // Shootout attempts get their own period, labelled one past the last period, so after
            // period "3" it is "4".
            if (shootoutPlays.Any())
            {
                shootoutPlay = new XmlPeriodPlayByPlay
                {
                    PeriodNumber = isValidPeriodNumber
                        ? (periodNumberValue + 1).ToString()
                        : lastPeriodNumber,
                    Plays = shootoutPlays
                };
                periodsPlayByPlays.Add(shootoutPlay);
            }
            // Overtime plays are added to the same extra period as the shootout, after the
            // shootout attempts, rather than to a period of their own.
            if (plays.Any(x => x.PeriodType == PeriodType.Overtime))
            {
                // Without shootout attempts, an empty extra period with the same one-past-last
                // label is created to hold the overtime plays.
                if (shootoutPlay == null)
                {
                    shootoutPlay = new XmlPeriodPlayByPlay
                    {
                        PeriodNumber = isValidPeriodNumber
                            ? (periodNumberValue + 1).ToString()
                            : lastPeriodNumber,
                        Plays = Array.Empty<XmlPlayBase>()
                    };
                    periodsPlayByPlays.Add(shootoutPlay);
                }
                // Numbered by pre-increment from where the shootout left off. The query is lazy,
                // so the increments happen once, when the concatenation below is turned into an
                // array.
                var overTimePlays = plays
                    .Where(x => x.PeriodType == PeriodType.Overtime)
                    .SelectMany(x => GetPlay(x, ++lastPlaySequenceNumber, boxScore));
                shootoutPlay.Plays = shootoutPlay.Plays.Concat(overTimePlays).ToArray();
            }

            // The closing score entry comes from the scoreboard, not from any play. It is added
            // only when at least one period exists, so an empty play list produces no score line.
            // Home and visitor are mapped by checking which TeamId the box score's home and away
            // teams hold.
            var finalPeriodPlayByPlay = periodsPlayByPlays.LastOrDefault();
            if (finalPeriodPlayByPlay != null)
            {
                var finalPeriodPlays = finalPeriodPlayByPlay.Plays.ToList();
                finalPeriodPlays.Add(new XmlCurrentPlayScore
                {
                    HomeTeamScore = boxScore.HomeTeam.TeamId == TeamId.TeamOne ? scoreboard.TeamOneScore : scoreboard.TeamTwoScore,
                    VisitorTeamScore = boxScore.AwayTeam.TeamId == TeamId.TeamOne ? scoreboard.TeamOneScore : scoreboard.TeamTwoScore,
                });
                // Plays is replaced with a new array built from the copied list, so the added
                // score entry becomes the last item of the last period.
                finalPeriodPlayByPlay.Plays = finalPeriodPlays.ToArray();
            }

            return new XmlPlayByPlay
            {
                PeriodsPlayByPlays = periodsPlayByPlays.ToArray()
            };
        }

        /// <summary>
        /// Turns each shootout attempt into a play-by-play entry and returns an empty array when
        /// the shootout is null or has no rounds. Attempts come in the order TranslateShootoutShots
        /// gives: round by round, with team one before team two. Each takes the next number through
        /// the ref parameter. Every attempt shows the shootout's own game clock rather than a time
        /// of its own.
        /// </summary>
        private static XmlPlayBase[] GetShootoutPlays(
            ref int lastPeriodPlaySequenceNumber,
            BoxScore boxScore,
            ShootoutAction? shootout,
            IReadOnlyDictionary<Guid, GoaliesOnIce> goaliesOnIce)
        {
            var shootoutPlays = new List<XmlPlayBase>();
            if (shootout != null && shootout.ShootoutRounds.Any())
            {
                foreach (var shot in TranslateShootoutShots(boxScore, shootout))
                {
                    // The team taken here is the defending one, so its ShortCode appears after
                    // "against" and the goalie looked up is that team's.
                    var team = shot.TeamAdvantage == XmlHomeAway.Away
                        ? boxScore.HomeTeam
                        : boxScore.AwayTeam;
                    // Throws KeyNotFoundException if goaliesOnIce has no entry keyed by the
                    // shootout's Id. A null goalie id, or no goalie entry for the team, leaves the
                    // goalie name out of the text.
                    var goalieId = goaliesOnIce[shootout.Id].Goalies.GetValueOrDefault(team.TeamId);
                    // With no goalie found, the text ends right after the defending team's code.
                    var goaliePerformingName = string.Empty;
                    if (goalieId != null)
                    {
                        // The goalie id must be a player key of the defending team in the box
                        // score, otherwise a KeyNotFoundException is thrown.
                        var goalie = boxScore.Teams[team.TeamId].Players[goalieId.Value];
                        goaliePerformingName = " goalie " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(goalie.FirstName, goalie.LastName);
                    }

                    // For a shooter from team AAA against team BBB, the text reads "Shootout
                    // attempt by AAA". The shooter's name, the result in upper case and ", against
                    // BBB" follow, then the goalie part when a goalie was found.
                    shootoutPlays.Add(new XmlPlay
                    {
                        ActionType = XmlActionType.ShootoutShot,
                        Clock = TimeSpanTranslator.ToGameClockString(shootout.GameClock),
                        HomeAway = shot.TeamAdvantage,
                        Team = shot.TeamShortCode,
                        SequenceNumber = ++lastPeriodPlaySequenceNumber,
                        Text = "Shootout attempt by " + shot.TeamShortCode + " " + shot.FullName + " " + shot.Result.ToString().ToUpperInvariant()
                            + ", against " + team.ShortCode
                            + goaliePerformingName
                    });
                }
            }

            return shootoutPlays.ToArray();
        }

        /// <summary>
        /// Ignores its argument and returns a new, empty section object.
        /// </summary>
        private static XmlTeamNotPlayingPlayers TeamsNotPlayingPlayers(object notPlayingPlayers)
        {
            return new XmlTeamNotPlayingPlayers();
        }

        /// <summary>
        /// Returns an empty array for a null shootout. Within each round, team one's shot comes
        /// before team two's. A side is skipped when either its player or its outcome is missing,
        /// so three rounds in which team two's last outcome is not yet recorded give five shots.
        /// </summary>
        private static XmlShootoutShot[] TranslateShootoutShots(BoxScore boxScore, ShootoutAction? shootoutAction)
        {
            var xmlShootoutShots = new List<XmlShootoutShot>();

            if (shootoutAction == null)
                return xmlShootoutShots.ToArray();

            foreach (var round in shootoutAction.ShootoutRounds)
            {
                if (round.TeamOnePlayerId != null)
                {
                    if (round.TeamOneOutcome != null)
                    {
                        var teamOneXmlShot = BuildShootoutShot(boxScore, TeamId.TeamOne, round.TeamOnePlayerId.Value, round.TeamOneOutcome.Value);

                        xmlShootoutShots.Add(teamOneXmlShot);
                    }
                }

                if (round.TeamTwoPlayerId != null)
                {
                    if (round.TeamTwoOutcome != null)
                    {
                        var teamTwoXmlShot = BuildShootoutShot(boxScore, TeamId.TeamTwo, round.TeamTwoPlayerId.Value, round.TeamTwoOutcome.Value);

                        xmlShootoutShots.Add(teamTwoXmlShot);
                    }
                }
            }

            return xmlShootoutShots.ToArray();
        }

        /// <summary>
        /// Reads the short code, home/away value and player from the team chosen by teamId. The
        /// player id must exist in that team's Players, or a KeyNotFoundException is thrown. Result
        /// and Result2 carry the same translated outcome.
        /// </summary>
        private static XmlShootoutShot BuildShootoutShot(BoxScore boxScore, TeamId teamId, Guid playerId, ShootoutShotOutcome outcome)
        {
            var shortCode = teamId == TeamId.TeamOne ? boxScore.TeamOne.ShortCode : boxScore.TeamTwo.ShortCode;

            var teamAdvantage = teamId == TeamId.TeamOne ? boxScore.TeamOne.TeamAdvantage : boxScore.TeamTwo.TeamAdvantage;

            var player = teamId == TeamId.TeamOne ? boxScore.TeamOne.Players[playerId] : boxScore.TeamTwo.Players[playerId];

            return new XmlShootoutShot()
            {
                TeamAdvantage = TeamAdvantageTranslator.Translate(teamAdvantage),
                TeamShortCode = shortCode,
                FullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(player.FirstName, player.LastName),
                JerseyNumber = player.JerseyNumber,
                Result = ShootoutShotOutcomeTranslator.Translate(outcome),
                Result2 = ShootoutShotOutcomeTranslator.Translate(outcome)
            };
        }

        /// <summary>
        /// The lookup maps each TeamId to its box-score team so a timeout's team can be resolved;
        /// timeouts keep their input order.
        /// </summary>
        private static XmlTimeout[] TranslateTimeouts(BoxScore boxScore, IEnumerable<TimeoutAction> timeouts)
        {
            var boxScoreTeams = new Dictionary<TeamId, Team>
            {
                {TeamId.TeamOne, boxScore.TeamOne},
                {TeamId.TeamTwo, boxScore.TeamTwo}
            };
            // When less than a minute remains on the game clock, the elapsed time is written with
            // milliseconds, and ToReportTime receives true in that branch. Otherwise the default
            // ToReportTime and the plain clock format are used. A timeout with no team gets a null
            // home/away value and the default short code.
            return timeouts.Select(x => new XmlTimeout
                {
                    GameClockElapsed = x.GameClock < TimeSpan.FromMinutes(1)
                        ? TimeSpanTranslator.ToGameClockWithMillisecondsString(x.GameClockElapsed.ToReportTime(x.GameClock < TimeSpan.FromMinutes(1)))
                        : TimeSpanTranslator.ToGameClockString(x.GameClockElapsed.ToReportTime()),
                    PeriodNumber = x.PeriodSequenceNumber,
                    Type = TimeoutTypeTranslator.Translate(x.TimeoutType),
                    TeamAdvantage = x.TeamId == null ? (XmlHomeAway?)null : TeamAdvantageTranslator.Translate(boxScoreTeams[x.TeamId.Value].TeamAdvantage),
                    TeamShortCode = x.TeamId == null ? default : boxScoreTeams[x.TeamId.Value].ShortCode,
                })
                .ToArray();
        }

        /// <summary>
        /// SequenceNumber is the 1-based position in the given list, so the list must already be in
        /// game order for the numbers to follow play. A missing duration becomes 0 minutes. Time
        /// uses the same under-one-minute millisecond rule as timeouts. CausesPenaltyShot is Yes
        /// exactly when the penalty is linked to a penalty shot.
        /// </summary>
        private static XmlPenalty[] TranslatePenalties(IReadOnlyList<AggregatedPenalty> penalties)
        {
            return penalties
                .Select((x, i) =>
                    new XmlPenalty
                    {
                        SequenceNumber = i + 1,
                        TeamCode = x.TeamCode,
                        TeamAdvantage = TeamAdvantageTranslator.Translate(x.TeamAdvantage),
                        PeriodNumber = x.PenaltyPeriodNumber,
                        Minutes = x.PenaltyDuration ?? 0,
                        Time = x.GameClock < TimeSpan.FromMinutes(1)
                            ? TimeSpanTranslator.ToGameClockWithMillisecondsString(x.GameClockElapsed.ToReportTime(x.GameClock < TimeSpan.FromMinutes(1)))
                            : TimeSpanTranslator.ToGameClockString(x.GameClockElapsed.ToReportTime()),
                        Description = FoulTypeTranslator.TranslateToDescription(x.PenaltyType, x.FoulType),
                        DescriptionAbbreviation = FoulTypeTranslator.TranslateToDescriptionAbbreviation(x.PenaltyType, x.FoulType),
                        Type = PenaltyTypeTranslator.Translate(x.PenaltyType),
                        PenaltyPerformingPlayerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.PenaltyPlayerFirstName, x.PenaltyPlayerLastName),
                        PenaltyServingPlayerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.ServingPlayerFirstName, x.ServingPlayerLastName),
                        CausesPowerPlay = BoolTranslator.ToYesNo(x.CausesPowerPlay),
                        CausesPenaltyShot = x.LinkedPenaltyShotId == null ? XmlYesNo.No : XmlYesNo.Yes,
                    })
                .ToArray();
        }

        /// <summary>
        /// A goalie change without a jersey number shows "TM", and a name that the formatter
        /// returns as null shows "EMPTY NET". The clock is the elapsed time formatted directly,
        /// without the ToReportTime or millisecond handling used for penalties and timeouts.
        /// </summary>
        private static XmlGoalieChange[] TranslateSubstitutions(IReadOnlyList<AggregatedGoalieSubstitution> goalieSubstitutions)
        {
            return goalieSubstitutions
                .Select(x => new XmlGoalieChange
                {
                    TeamCode = x.TeamCode,
                    TeamAdvantage = TeamAdvantageTranslator.Translate(x.TeamAdvantage),
                    PeriodNumber = x.PeriodSequenceNumber,
                    GameClock = TimeSpanTranslator.ToGameClockString(x.GameClockElapsed),
                    GoalieJerseyNumber = x.GoalieJerseyNumber ?? "TM",
                    GoalieFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.GoalieFirstName, x.GoalieLastName) ?? "EMPTY NET",
                })
                .ToArray();
        }

        /// <summary>
        /// Time follows the same under-one-minute millisecond rule as penalties. Attacker and
        /// goalie names are both formatted surname first.
        /// </summary>
        private static XmlPenaltyShot[] TranslatePenaltyShots(IReadOnlyList<AggregatedPenaltyShot> penaltyShots)
        {
            return penaltyShots
                .Select(x => new XmlPenaltyShot
                {
                    TeamShortCode = x.TeamCode,
                    TeamAdvantage = TeamAdvantageTranslator.Translate(x.TeamAdvantage),
                    PeriodNumber = x.PeriodSequenceNumber,
                    GameClock = x.GameClock < TimeSpan.FromMinutes(1)
                        ? TimeSpanTranslator.ToGameClockWithMillisecondsString(x.GameClockElapsed.ToReportTime(x.GameClock < TimeSpan.FromMinutes(1)))
                        : TimeSpanTranslator.ToGameClockString(x.GameClockElapsed.ToReportTime()),
                    Result = PenaltyShotOutcomeTranslator.Translate(x.Outcome),
                    AttackerJerseyNumber = x.ShootingPlayerJerseyNumber,
                    AttackerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.ShootingPlayerFirstName, x.ShootingPlayerLastName),
                    GoalieFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.GoalieFirstName, x.GoalieLastName),
                })
                .ToArray();
        }

        /// <summary>
        /// Lazily yields the play itself and then, for a scoring play, a score entry holding the
        /// score after that play. Home and visitor scores are chosen by checking whether the box
        /// score's home or away team is TeamOne. The performing team's code and home/away value are
        /// null when the play has no performing team; otherwise that TeamId must be a key of
        /// boxScore.Teams.
        /// </summary>
        private static IEnumerable<XmlPlayBase> GetPlay(AggregatedPlayBase aggregatedPlay, int sequenceNumber, BoxScore boxScore)
        {
            var xmlPlay = new XmlPlay
            {
                ActionType = ActionTypeTranslator.Translate(aggregatedPlay.ActionType),
                PeriodSequenceNumber = aggregatedPlay.PeriodSequenceNumber,
                Clock = TimeSpanTranslator.ToGameClockString(aggregatedPlay.GameClock),
                SequenceNumber = sequenceNumber,
                Tokens = aggregatedPlay.GetPlayTokens(),
                Text = aggregatedPlay.GetPlayText(),
                PowerPlayHomeAway = TeamAdvantageTranslator.Translate(aggregatedPlay.PowerPlayTeamAdvantage),
                HomeTeamScore = boxScore.HomeTeam.TeamId == TeamId.TeamOne ? aggregatedPlay.Score.TeamOneScore : aggregatedPlay.Score.TeamTwoScore,
                VisitorTeamScore = boxScore.AwayTeam.TeamId == TeamId.TeamOne ? aggregatedPlay.Score.TeamOneScore : aggregatedPlay.Score.TeamTwoScore,
                Team = aggregatedPlay.PlayPerformingTeamId == null
                    ? null
                    : boxScore.Teams[aggregatedPlay.PlayPerformingTeamId.Value].GetTeamCode(),
                HomeAway = aggregatedPlay.PlayPerformingTeamId == null
                    ? (XmlHomeAway?)null
                    : TeamAdvantageTranslator.Translate(boxScore.Teams[aggregatedPlay.PlayPerformingTeamId.Value].TeamAdvantage)
            };

            yield return xmlPlay;

            // Score entries are emitted only for plays that carry an action id.
            if (aggregatedPlay.ActionId != null)
            {
                // && binds tighter than ||, so this matches a goal, or a penalty shot whose
                // outcome is a goal. A play of type PenaltyShot must be an
                // AggregatedPenaltyShotPlay, or the cast throws InvalidCastException.
                if (aggregatedPlay.ActionType == ActionType.Goal ||
                    aggregatedPlay.ActionType == ActionType.PenaltyShot && ((AggregatedPenaltyShotPlay)aggregatedPlay).PenaltyShotOutcome == PenaltyShotOutcome.Goal)
                {
                    // PeriodSequenceNumber is set so this entry is grouped with its play's period
                    // in TranslatePlayByPlay.
                    yield return new XmlCurrentPlayScore
                    {
                        PeriodSequenceNumber = aggregatedPlay.PeriodSequenceNumber,
                        HomeTeamScore = boxScore.HomeTeam.TeamId == TeamId.TeamOne ? aggregatedPlay.Score.TeamOneScore : aggregatedPlay.Score.TeamTwoScore,
                        VisitorTeamScore = boxScore.AwayTeam.TeamId == TeamId.TeamOne ? aggregatedPlay.Score.TeamOneScore : aggregatedPlay.Score.TeamTwoScore,
                    };
                }
            }
        }

        /// <summary>
        /// Looks up each id in ThreeStars in team one first, then in team two, keeping the star
        /// order. An id found in neither team is skipped, so fewer entries can come back than ids
        /// listed.
        /// </summary>
        private static XmlStar[] TranslateStars(BoxScore boxScore)
        {
            var stars = new List<XmlStar>();
            foreach (var star in boxScore.ThreeStars)
            {
                Player? player;
                TeamAdvantage teamAdvantage;
                if (boxScore.TeamOne.Players.ContainsKey(star))
                {
                    player = boxScore.TeamOne.Players[star];
                    teamAdvantage = boxScore.TeamOne.TeamAdvantage;
                }
                else if (boxScore.TeamTwo.Players.ContainsKey(star))
                {
                    player = boxScore.TeamTwo.Players[star];
                    teamAdvantage = boxScore.TeamTwo.TeamAdvantage;
                }
                else
                {
                    continue;
                }

                stars.Add(new XmlStar
                {
                    FullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(player.FirstName, player.LastName),
                    HomeAway = TeamAdvantageTranslator.Translate(teamAdvantage),
                    JerseyNumber = player.JerseyNumber
                });
            }

            return stars.ToArray();
        }
    }
}
