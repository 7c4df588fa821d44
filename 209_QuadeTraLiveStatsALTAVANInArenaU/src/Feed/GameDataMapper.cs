/*
 * Copies basketball feed messages (status, match information, teams, officials, summary, setup,
 * box score and play-by-play) onto the publishing objects Status, Venue, Rules, Team, Plays and
 * Game, through static methods that keep no state of their own. Team order ties the methods
 * together: MapTeams puts the visitor at index 0 and returns the home team number, and the box
 * score and play methods find teams by that number or by index, 0 for visitor and 1 for home. Box
 * score totals read each team's TeamIndicator, so the teams message has to be mapped first.
 * Overtime periods are numbered after regulation through GetPeriodNumber wherever a period number
 * is produced. FlipTeamIndicator and UpdatePlayTeam work on an already filled Game, reversing home
 * and visitor marks and setting play team ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using QuadeTra.Logging;
using Action = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.Action;
using ActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.ActionType;
using FeedActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts.ActionType;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed
{
    public static class GameDataMapper
    {
        /// <summary>
        /// Overwrites five Status fields from one status message; Complete is Yes for either a
        /// Finished or a Complete match status, and any earlier ForfeitedBy value is cleared on
        /// every call.
        /// </summary>
        public static void MapStatus(StatusMessage message, Status status, int numberOfRegulationPeriods)
        {
            status.GameClock = MapGameClock(message.Clock);
            status.CurrentPeriod = GetPeriodNumber(message.Period, numberOfRegulationPeriods);
            // The clock counts as running only for the feed value 1; any other number, zero or
            // not, maps to False.
            status.ClockRunning = MapTrueFalse(message.ClockRunning == 1);
            status.Complete = MapYesNo(message.Status == MatchStatus.Finished || message.Status == MatchStatus.Complete);
            status.ForfeitedBy = null;
        }

        /// <summary>
        /// Fills game id, start date and time, location and the neutral and conference flags from
        /// the match information message, overwriting earlier values.
        /// </summary>
        public static void MapVenue(MatchInformationMessage message, Venue venue)
        {
            venue.GameId = GetGameId(message.Match);
            // The match time is parsed with the current culture; when parsing fails, GameStartDate
            // and GameStartTime keep whatever they already held.
            if (DateTime.TryParse(message.Match.MatchTime, out var matchStart))
            {
                // Both values use en-US rules: the date as two-digit month, two-digit day and
                // four-digit year joined by slashes, the time as a two-digit 12-hour clock with an
                // AM or PM marker, such as 07:30 PM.
                venue.GameStartDate = matchStart.ToString("MM/dd/yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                venue.GameStartTime = matchStart.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
            }
            // A missing venue name is stored as an empty string rather than null.
            venue.Location = message.Venue.VenueName ?? "";
            venue.NeutralGame = MapYesNo(message.Venue.IsNeutralVenue);
            venue.LeagueGame = MapYesNo(message.Match.InConference);
        }

        /// <summary>
        /// Picks the first usable identifier in a fixed order: a non-blank ExternalId, then a
        /// non-zero MatchId, then a non-zero MatchNumber, with numbers written in invariant form.
        /// When none is set the result is null, and MapVenue stores that null as the game id.
        /// </summary>
        private static string GetGameId(MatchInformationMessageMatch messageMatch)
        {
            if (!string.IsNullOrWhiteSpace(messageMatch.ExternalId))
            {
                return messageMatch.ExternalId;
            }

            if (messageMatch.MatchId != 0)
            {
                return messageMatch.MatchId.ToString(NumberFormatInfo.InvariantInfo);
            }

            if (messageMatch.MatchNumber != 0)
            {
                return messageMatch.MatchNumber.ToString(NumberFormatInfo.InvariantInfo);
            }

            return null;
        }

        /// <summary>
        /// Requires exactly two teams and throws InvalidOperationException otherwise, before any
        /// venue field changes; home and away are chosen by the feed's home-competitor flag, not by
        /// array position.
        /// </summary>
        public static void MapVenue(TeamsMessage message, Venue venue)
        {
            if (message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            var homeTeamMessage = GetTeamsMessageTeam(message, HomeVisitor.Home);
            var visitorTeamMessage = GetTeamsMessageTeam(message, HomeVisitor.Visitor);

            venue.HomeTeamId = GetTeamId(homeTeamMessage.Detail);
            venue.HomeTeamName = homeTeamMessage.Detail.TeamName;

            venue.AwayTeamId = GetTeamId(visitorTeamMessage.Detail);
            venue.AwayTeamName = visitorTeamMessage.Detail.TeamName;
        }

        /// <summary>
        /// Only Teams[0] is tested: a Home request compares its IsHomeCompetitor flag with 1, any
        /// other request compares it with 0, and on a mismatch Teams[1] is returned unchecked. For
        /// example, if Teams[0] has the flag 0, a Home request returns Teams[1] and a Visitor
        /// request returns Teams[0].
        /// </summary>
        public static TeamsMessageTeam GetTeamsMessageTeam(TeamsMessage message, HomeVisitor homeVisitor)
        {
            var team1IsHomeTeam = homeVisitor == HomeVisitor.Home ? 1 : 0;

            if (message.Teams[0].Detail.IsHomeCompetitor == team1IsHomeTeam)
            {
                return message.Teams[0];
            }

            return message.Teams[1];
        }

        /// <summary>
        /// Uses TeamCodeLong unless it is null, empty or whitespace, in which case TeamCode is
        /// returned as it stands, even when that is null too.
        /// </summary>
        private static string GetTeamId(TeamsMessageDetail teamDetail)
        {
            return string.IsNullOrWhiteSpace(teamDetail.TeamCodeLong) ? teamDetail.TeamCode : teamDetail.TeamCodeLong;
        }

        /// <summary>
        /// Builds a comma-separated list of the commissioner and the three referees in that order,
        /// skipping anyone without a first name. Two kept officials give "First1 Family1, First2
        /// Family2, " before the final trim.
        /// </summary>
        public static void MapVenue(OfficialsMessage message, Venue venue)
        {
            var officialNames = string.Empty;

            officialNames = AppendOfficial(officialNames, message.Commissioner);
            officialNames = AppendOfficial(officialNames, message.Referee1);
            officialNames = AppendOfficial(officialNames, message.Referee2);
            officialNames = AppendOfficial(officialNames, message.Referee3);

            // With nobody kept the method returns early and any existing Officials value stays; a
            // non-empty list always ends in ", ", so LastIndexOf finds that last comma and the
            // substring drops it together with the space.
            if (string.IsNullOrEmpty(officialNames))
            {
                return;
            }

            // Remove any trailing comma
            venue.Officials = new Officials { Text = officialNames.Substring(0, officialNames.LastIndexOf(",", StringComparison.InvariantCulture)) };
        }

        /// <summary>
        /// Writes the attendance count as text using its default ToString formatting.
        /// </summary>
        public static void MapVenue(SummaryMessage message, Venue venue)
        {
            venue.Attendance = message.Attendance.ToString();
        }

        /// <summary>
        /// An official without a first name is skipped even when a family name is present;
        /// otherwise the name is appended with a trailing ", " that MapVenue trims from the last
        /// entry.
        /// </summary>
        private static string AppendOfficial(string officialNames, OfficialsMessageOfficial official)
        {
            if (string.IsNullOrEmpty(official.FirstName))
            {
                return officialNames;
            }

            return $"{officialNames}{official.FirstName} {official.FamilyName}, ";
        }

        /// <summary>
        /// Copies the period count, period and overtime lengths and the personal foul limit into a
        /// new Rules object; no value is checked.
        /// </summary>
        public static Rules MapRules(SetupMessage message)
        {
            return new Rules
            {
                Periods = message.Periods.Number,
                PeriodMinutes = message.Periods.Length,
                OvertimeMinutes = message.Periods.ExtraTimeLength,
                Fouls = message.MaxFoulsPersonal
            };
        }

        /// <summary>
        /// Requires two teams in the message and two output teams, throwing
        /// InvalidOperationException otherwise. Output teams are matched to feed teams by
        /// TeamNumber, and an output team with no match keeps its earlier data. The array is then
        /// reordered in place and the home team's TeamNumber is returned; First throws
        /// InvalidOperationException if neither team is marked Home.
        /// </summary>
        public static int MapTeams(TeamsMessage message, Team[] outputTeams)
        {
            if (message?.Teams == null || message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams in teams message.");
            }

            if (outputTeams == null || outputTeams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            foreach (var outputTeam in outputTeams)
            {
                // FirstOrDefault takes the first feed team with the same number, so with a
                // duplicated number only its first entry is mapped.
                var teamMessage = message.Teams.FirstOrDefault(t => t.TeamNumber == outputTeam.TeamNumber);
                if (teamMessage != null)
                {
                    MapTeam(teamMessage, outputTeam);
                }
            }

            // Make the visitor team the first instead of alphabetical.
            if (outputTeams[0].TeamIndicator != HomeVisitor.Visitor)
            {
                // The swap runs whenever index 0 is not Visitor, so with one Home and one Visitor
                // team the visitor always ends at index 0 and the home team at index 1.
                var swapper = outputTeams[0];
                outputTeams[0] = outputTeams[1];
                outputTeams[1] = swapper;
            }

            return outputTeams.First(t => t.TeamIndicator == HomeVisitor.Home).TeamNumber;
        }

        /// <summary>
        /// Updates one output team in place: indicator, name, id and a numeric team code, then
        /// merges the feed roster into the existing players, adds a team surrogate once and sorts
        /// the roster.
        /// </summary>
        private static void MapTeam(TeamsMessageTeam feedTeam, Team team)
        {
            // The team message we get doesn't use the same indicator values as the publishing
            // DTO so we have to invert what it says.
            team.TeamIndicator = feedTeam.Detail.IsHomeCompetitor == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
            team.Name = feedTeam.Detail.TeamName;
            team.TeamId = GetTeamId(feedTeam.Detail);
            // TeamCode is reset to empty first, so a team whose ExternalId is blank or has no
            // digits ends with an empty code rather than a stale one.
            team.TeamCode = string.Empty;

            // Legacy format output expects team_code attribute value to be of form 1234,
            // so we extract the numeric code from the teamdetail.external_id.
            if (!string.IsNullOrWhiteSpace(feedTeam.Detail.ExternalId))
            {
                // Only the first run of digits is kept, so an ExternalId of "ABC-1234-X" yields
                // "1234" and "A12B34" yields "12".
                var match = Regex.Match(feedTeam.Detail.ExternalId, @"\d+");
                if (match.Success)
                {
                    team.TeamCode = match.ToString();
                }
            }

            // Existing players are kept and matched by Pno, so anything already attached to them
            // survives; players missing from this message stay on the roster, and feed players not
            // yet known are appended.
            var players = team.Players?.ToList() ?? new System.Collections.Generic.List<Player>();

            foreach (var teamPlayer in feedTeam.Players)
            {
                var player = players.FirstOrDefault(x => x.Pno == teamPlayer.Pno);
                if (player != null)
                {
                    UpdatePlayer(player, teamPlayer);
                }
                else
                {
                    player = new Player();
                    UpdatePlayer(player, teamPlayer);
                    players.Add(player);
                }
            }

            // The test is on Number, so the surrogate is added only while no player, including one
            // added by an earlier call, has the number "TM"; repeated calls add it once.
            if (players.All(p => p.Number != "TM"))
            {
                // Add the surrogate team player for staffers and other non-player team members who can incur team fouls,
                // and for when there are team rebounds, turnovers, and the like.
                players.Add(new Player
                {
                    Pno = -1,
                    Number = "TM",
                    PlayerCode = "TM",
                    Name = "TEAM",
                    CheckName = "TEAM"
                });
            }

            // Alphabetical doesn't work because, for example, "1" > "22".
            team.Players = players.OrderBy(p => p.SortableNumber).ToArray();

            // Overwrites every mapped field of a player from the feed entry. Name is "Family,
            // First" with a space, while CheckName has no space and is upper-case, and both Number
            // and PlayerCode take the shirt number.
            void UpdatePlayer(Player player, TeamsMessagePlayer w)
            {
                player.Pno = w.Pno;
                player.Name = $"{w.FamilyName}, {w.FirstName}";
                player.CheckName = FormatCheckName(w);
                player.Number = w.ShirtNumber;
                player.PlayerCode = w.ShirtNumber;
                // IsStarter and PlayerOnCourt are set only when the feed value is exactly 1; any
                // other value gives Zero and No.
                player.IsStarter = MapZeroOne(w.IsStarter == 1);
                player.PlayerClass = MapPlayerClass(w.PlayerYear);
                player.PlayerOnCourt = MapYesNo(w.IsOnCourt == 1);

                // Position keeps only its first letter upper-cased, so "guard" becomes "G"; a
                // null, empty or whitespace position becomes null.
                player.Position =
                    string.IsNullOrWhiteSpace(w.PlayingPosition) ? null : w.PlayingPosition.Substring(0, 1).ToUpperInvariant();
            }

            // Box score mapping stamps the team's special statistics with the team indicator; this
            // keeps that stamp in step with the indicator set above when totals already exist.
            if (team.Totals?.SpecialStatistics != null)
            {
                team.Totals.SpecialStatistics.TeamIndicator = team.TeamIndicator;
            }
        }

        /// <summary>
        /// A null enrollment year and any value outside the four listed return Undefined.
        /// </summary>
        private static PlayerClass MapPlayerClass(PlayerEnrollmentYear? teamPlayerPlayerYear)
        {
            if (!teamPlayerPlayerYear.HasValue)
            {
                return PlayerClass.Undefined;
            }

            switch (teamPlayerPlayerYear.Value)
            {
                case PlayerEnrollmentYear.Freshman:
                    return PlayerClass.FreshMan;
                case PlayerEnrollmentYear.Sophomore:
                    return PlayerClass.Sophomore;
                case PlayerEnrollmentYear.Junior:
                    return PlayerClass.Junior;
                case PlayerEnrollmentYear.Senior:
                    return PlayerClass.Senior;
                default:
                    return PlayerClass.Undefined;
            }
        }

        private static string FormatCheckName(TeamsMessagePlayer teamPlayer)
        {
            return FormatCheckName(teamPlayer.FamilyName, teamPlayer.FirstName);
        }

        /// <summary>
        /// Joins family and first name with a comma and no space and upper-cases the result
        /// invariantly, so "Family" and "First" give "FAMILY,FIRST"; a null part becomes empty
        /// text.
        /// </summary>
        private static string FormatCheckName(string familyName, string firstName)
        {
            // This is only used for plays so it seems okay simplify.
            return $"{familyName},{firstName}".ToUpperInvariant();
        }

        /// <summary>
        /// For each period of the first feed team, adds or updates one Period in gamePlays and
        /// replaces its special and summary statistics with a visitor-then-home pair. Existing
        /// periods not in the feed keep their values, and new periods are appended in feed order.
        /// </summary>
        public static void MapPlaysBoxScore(BoxScoreMessage message, Plays gamePlays, int homeTeamNumber, int numberOfRegulationPeriods)
        {
            var outputPeriods = gamePlays.Period.ToList();
            // Only the first team's period list drives the loop, so a period present only in the
            // second team's list is not mapped.
            foreach (var feedPeriod in message.Teams[0].Periods)
            {
                var periodNumberToUpdate = GetPeriodNumber(feedPeriod, numberOfRegulationPeriods);

                var outputPeriod = outputPeriods.FirstOrDefault(x => x.PeriodNumber == periodNumberToUpdate);
                if (outputPeriod == null)
                {
                    outputPeriod = new Period { PeriodNumber = periodNumberToUpdate };
                    outputPeriods.Add(outputPeriod);
                }

                // Both teams' period arrays are indexed by period number minus one, so they must
                // hold every period in order from 1; with four regulation periods the first
                // overtime is number 5 and is read from index 4.
                var arrayIndex = periodNumberToUpdate - 1;

                var (homeTeam, visitorTeam) = GetHomeAwayItems(message.Teams, homeTeamNumber);

                outputPeriod.SpecialStatistics = new[]
                {
                    MapSpecialStatistics(visitorTeam.Periods[arrayIndex], HomeVisitor.Visitor),
                    MapSpecialStatistics(homeTeam.Periods[arrayIndex], HomeVisitor.Home)
                };

                outputPeriod.SummaryStatistics = new[]
                {
                    MapSummaryStatistics(visitorTeam.Periods[arrayIndex], HomeVisitor.Visitor),
                    MapSummaryStatistics(homeTeam.Periods[arrayIndex], HomeVisitor.Home)
                };
            }

            gamePlays.Period = outputPeriods.ToArray();
        }

        /// <summary>
        /// Only teams[0] is tested: if its TeamNumber differs from the home number, teams[1] is
        /// taken as home without a check. For teams numbered 1 and 2 with home number 2, the result
        /// is (teams[1], teams[0]).
        /// </summary>
        private static (T home, T visitor) GetHomeAwayItems<T>(IReadOnlyList<T> teams, int homeTeamNumber) where T : class, IIdentifiableByTeamNumber
        {
            if (teams[0].TeamNumber != homeTeamNumber)
            {
                return (teams[1], teams[0]);
            }

            return (teams[0], teams[1]);
        }

        /// <summary>
        /// Copies one period's team-level shooting, rebound, foul and turnover counts; the rebound
        /// fields are used as given, without adding team rebounds as the totals mapping does.
        /// </summary>
        private static SummaryStatistics MapSummaryStatistics(PeriodBoxScore periodBoxScore, HomeVisitor teamSite)
        {
            return new SummaryStatistics
            {
                TeamIndicator = teamSite,
                FieldGoalMade = periodBoxScore.Team.FieldGoalsMade,
                FieldGoalAttempted = periodBoxScore.Team.FieldGoalsAttempted,
                ThreePointersMade = periodBoxScore.Team.ThreePointersMade,
                ThreePointersAttempted = periodBoxScore.Team.ThreePointersAttempted,
                FreeThrowsMade = periodBoxScore.Team.FreeThrowsMade,
                FreeThrowsAttempted = periodBoxScore.Team.FreeThrowsAttempted,
                BlockedShots = periodBoxScore.Team.Blocks,
                Steals = periodBoxScore.Team.Steals,
                Assists = periodBoxScore.Team.Assists,
                OffensiveRebounds = periodBoxScore.Team.ReboundsOffensive,
                DefensiveRebounds = periodBoxScore.Team.ReboundsDefensive,
                TotalRebounds = periodBoxScore.Team.ReboundsTotal,
                PersonalFouls = periodBoxScore.Team.FoulsPersonal,
                TechnicalFouls = periodBoxScore.Team.FoulsTechnical,
                Turnovers = periodBoxScore.Team.Turnovers
            };
        }

        /// <summary>
        /// Copies the five special point categories for one period; unlike the game totals, lead
        /// time and largest lead are not set.
        /// </summary>
        private static SpecialStatistics MapSpecialStatistics(PeriodBoxScore periodBoxScore, HomeVisitor teamSite)
        {
            return new SpecialStatistics
            {
                TeamIndicator = teamSite,
                BenchPoints = periodBoxScore.Team.BenchPoints,
                FastBreakPoints = periodBoxScore.Team.FastBreakPointsMade,
                PointsInThePaint = periodBoxScore.Team.PointsInThePaintMade,
                PointsOfTurnovers = periodBoxScore.Team.PointsFromTurnovers,
                SecondChancePoints = periodBoxScore.Team.SecondChancePointsMade
            };
        }

        /// <summary>
        /// Validates both arrays as the teams mapping does, then for each output team found by
        /// TeamNumber fills totals, per-period stats and line scores. Teams without a match in the
        /// message are left untouched. The totals step reads team.TeamIndicator, so the indicators
        /// should already be set by the teams mapping.
        /// </summary>
        public static void MapTeams(BoxScoreMessage message, Team[] teams, int numberOfRegulationPeriods)
        {
            if (message?.Teams == null || message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams in teams message.");
            }

            if (teams == null || teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            foreach (var team in teams)
            {
                var messageTeam = message.Teams.FirstOrDefault(t => t.TeamNumber == team.TeamNumber);
                if (messageTeam != null)
                {
                    MapTeamTotalStatistics(messageTeam, team, numberOfRegulationPeriods);
                    MapLineScores(messageTeam, team, numberOfRegulationPeriods);
                }
            }
        }

        /// <summary>
        /// Rebuilds the line score on each call. Score is the feed's game total rather than a sum
        /// of periods, and Line joins period scores with commas and no spaces, so periods of 18, 22
        /// and 15 give "18,22,15"; LinePeriodScore holds the same values with overtime numbered
        /// after regulation.
        /// </summary>
        private static void MapLineScores(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var linePeriodScores = new System.Collections.Generic.List<LinePeriodScore>();

            if (team.LineScore == null)
            {
                team.LineScore = new LineScore();
            }

            team.LineScore.Score = messageTeam.Total.Team.Points;

            foreach (var periodBoxScore in messageTeam.Periods)
            {
                linePeriodScores.Add(
                    new LinePeriodScore
                    {
                        PeriodNumber = GetPeriodNumber(periodBoxScore, numberOfRegulationPeriods),
                        Score = periodBoxScore.Team.Points
                    });
            }

            team.LineScore.Line = string.Join(",", linePeriodScores.Select(x => x.Score));
            team.LineScore.LinePeriodScore = linePeriodScores.ToArray();
        }

        /// <summary>
        /// Replaces team totals and special statistics, gives each known player fresh total and
        /// per-period stats, builds the team's per-period stats, corrects minutes, then fills the
        /// surrogate team player. AdjustMinutesPlayed runs after the players' per-period arrays
        /// exist because it edits them.
        /// </summary>
        private static void MapTeamTotalStatistics(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var teamStats = messageTeam.Total.Team;

            if (team.Totals == null)
            {
                team.Totals = new Totals();
            }

            team.Totals.Statistics = MapTeamTotalStatistics(teamStats);

            team.Totals.SpecialStatistics = MapTeamSpecialStatistics(teamStats, team.TeamIndicator);

            foreach (var teamPlayerTotalStats in messageTeam.Total.Players)
            {
                // eg check for TEAM team player.
                var player = team.GetPlayer(teamPlayerTotalStats.Pno);

                // Feed players not found on the team are skipped, so their statistics are not
                // stored anywhere.
                if (player != null)
                {
                    player.Statistics = MapTeamPlayerTotalStats(teamPlayerTotalStats);

                    // The array has one slot per feed period, and a slot stays null for any period
                    // where the player has no entry; a player absent from the second period has
                    // null at index 1.
                    player.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];

                    for (var periodArrayIndex = 0; periodArrayIndex < messageTeam.Periods.Length; periodArrayIndex++)
                    {
                        var teamPlayerPeriodStats =
                            messageTeam.Periods[periodArrayIndex].Players.FirstOrDefault(x => x.Pno == player.Pno);

                        if (teamPlayerPeriodStats != null)
                        {
                            var periodNumber = GetPeriodNumber(messageTeam.Periods[periodArrayIndex], numberOfRegulationPeriods);
                            player.StatsByPeriod[periodArrayIndex] = MapTeamPlayerStatsByPeriod(teamPlayerPeriodStats, periodNumber);
                        }
                    }
                }
            }

            // Team per-period stats use the same indexing as the players', one slot per feed
            // period in feed order.
            team.Totals.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];
            for (var periodArrayIndex = 0; periodArrayIndex < messageTeam.Periods.Length; periodArrayIndex++)
            {
                var periodNumber = GetPeriodNumber(messageTeam.Periods[periodArrayIndex], numberOfRegulationPeriods);
                team.Totals.StatsByPeriod[periodArrayIndex] = MapTeamTotalStatsByPeriod(messageTeam.Periods[periodArrayIndex].Team, periodNumber);
            }

            // The box score feed seems to not always have the correct minutes, obviously it's not something they were worried about
            // historically. However it is important to show the correct minutes on the scoreboard.
            AdjustMinutesPlayed(team);

            // The surrogate gets only the counts the feed credits to the team itself, such as team
            // rebounds, team fouls and team turnovers, with no shooting or minutes values.
            var teamPlayer = team.GetSurrogateTeamPlayer();
            if (teamPlayer != null)
            {
                teamPlayer.Statistics = MapTeamStatistics(messageTeam.Total.Team);

                teamPlayer.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];

                for (var periodArrayIndex = 0; periodArrayIndex < messageTeam.Periods.Length; periodArrayIndex++)
                {
                    var statsPeriod = messageTeam.Periods[periodArrayIndex];
                    teamPlayer.StatsByPeriod[periodArrayIndex] = MapTeamStatsByPeriod(statsPeriod.Team, GetPeriodNumber(statsPeriod, numberOfRegulationPeriods));
                }
            }
        }

        /// <summary>
        /// The box score feed seems to not always have the correct minutes, obviously it's not something they
        /// were worried about historically. However it is important to show the correct minutes on the scoreboard.
        /// </summary>
        private static void AdjustMinutesPlayed(Team team)
        {
            // Players without statistics take no part in the sums or in the adjustment that
            // follows.
            var teamMinutesPlayed = team.Totals.Statistics.MinutesPlayed;
            var players = team.Players.Where(p => p.Statistics != null).ToArray();

            var playerMinutesPlayed = players.Sum(p => p.Statistics.MinutesPlayed);

            // Compare the team total minutes with player total minutes(the team minutes are corrected during the game, the player ones don't)
            // and adjust either the team's or the players' minutes appropriately, so they're equal
            if (playerMinutesPlayed < teamMinutesPlayed)
            {
                // When players are short by d minutes, at most d players whose TotalMinutesPlayed
                // exceeds their MinutesPlayed gain one minute each, largest gap first. With team
                // 200 and players 198, the two players with the biggest gaps each get one more
                // minute; if only one player qualifies, the sums stay one minute apart.
                foreach (var p in players.Where(p => p.Statistics.TotalMinutesPlayed > p.Statistics.MinutesPlayed)
                    .OrderByDescending(p => p.Statistics.TotalMinutesPlayed - p.Statistics.MinutesPlayed)
                    .Take(teamMinutesPlayed - playerMinutesPlayed))
                {
                    p.Statistics.MinutesPlayed += 1;
                    p.Statistics.SecondsPlayedIndicator = "-";

                    // The period entry raised is the one with the largest gap between
                    // TotalMinutesPlayed and MinutesPlayed; if no entry has such a gap, only the
                    // game total changes, and every raised player is marked "-".
                    var stat = p.StatsByPeriod?.Where(s => s != null && s.MinutesPlayed < s.TotalMinutesPlayed)
                        .OrderByDescending(s => s.TotalMinutesPlayed - s.MinutesPlayed).FirstOrDefault();

                    if (stat != null)
                    {
                        stat.MinutesPlayed += 1;
                        p.Statistics.SecondsPlayedIndicator = "-";
                    }
                }
            }

            else if (playerMinutesPlayed > teamMinutesPlayed)
            {
                // The excess case mirrors the shortfall: players whose MinutesPlayed exceeds
                // TotalMinutesPlayed lose one minute each, largest excess first, at most as many
                // players as the excess.
                foreach (var p in players.Where(p => p.Statistics.TotalMinutesPlayed < p.Statistics.MinutesPlayed)
                    .OrderByDescending(p => p.Statistics.MinutesPlayed - p.Statistics.TotalMinutesPlayed)
                    .Take(playerMinutesPlayed - teamMinutesPlayed))
                {
                    p.Statistics.MinutesPlayed -= 1;
                    // A player brought down to zero minutes is marked "+", otherwise the mark is
                    // cleared; if a period entry is also lowered, the mark is set again from that
                    // period's new value, so a period reaching zero gives "+" even when the game
                    // total is above zero.
                    p.Statistics.SecondsPlayedIndicator = p.Statistics.MinutesPlayed == 0 ? "+" : null;

                    var stat = p.StatsByPeriod?.Where(s => s != null && s.TotalMinutesPlayed < s.MinutesPlayed)
                        .OrderByDescending(s => s.MinutesPlayed - s.TotalMinutesPlayed).FirstOrDefault();

                    if (stat != null)
                    {
                        stat.MinutesPlayed -= 1;
                        p.Statistics.SecondsPlayedIndicator = stat.MinutesPlayed == 0 ? "+" : null;
                    }
                }
            }
        }

        /// <summary>
        /// Holds only the counts the feed credits to the team rather than to players, flagged as
        /// team statistics; these become the surrogate player's totals.
        /// </summary>
        private static Statistics MapTeamStatistics(BoxScoreMessageTeamStats teamStats)
        {
            return new Statistics
            {
                IsTeamStatistics = true,

                OffensiveRebounds = teamStats.ReboundsTeamOffensive,
                DefensiveRebounds = teamStats.ReboundsTeamDefensive,
                TotalRebounds = teamStats.ReboundsTeam,

                PersonalFouls = teamStats.FoulsTeam,
                TechnicalFouls = teamStats.FoulsTechnical,
                Turnovers = teamStats.TurnoversTeam
            };
        }

        /// <summary>
        /// The per-period counterpart of MapTeamStatistics, with the period number added.
        /// </summary>
        private static StatsByPeriod MapTeamStatsByPeriod(BoxScoreMessageTeamStats teamStats, int periodNumber)
        {
            return new StatsByPeriod
            {
                IsTeamStatistics = true,
                PeriodNumber = periodNumber,

                OffensiveRebounds = teamStats.ReboundsTeamOffensive,
                DefensiveRebounds = teamStats.ReboundsTeamDefensive,
                TotalRebounds = teamStats.ReboundsTeam,

                PersonalFouls = teamStats.FoulsTeam,
                TechnicalFouls = teamStats.FoulsTechnical,
                Turnovers = teamStats.TurnoversTeam
            };
        }

        /// <summary>
        /// Copies one player's counts for one period; the feed minutes go into TotalMinutesPlayed,
        /// which AdjustMinutesPlayed compares with MinutesPlayed.
        /// </summary>
        private static StatsByPeriod MapTeamPlayerStatsByPeriod(BoxScoreMessagePlayerStats playerPeriodStats, int periodNumber)
        {
            return new StatsByPeriod
            {
                PeriodNumber = periodNumber,

                FieldGoalsMade = playerPeriodStats.FieldGoalsMade,
                FieldGoalsAttempted = playerPeriodStats.FieldGoalsAttempted,
                ThreePointersMade = playerPeriodStats.ThreePointersMade,
                ThreePointersAttempted = playerPeriodStats.ThreePointersAttempted,
                FreeThrowsMade = playerPeriodStats.FreeThrowsMade,
                FreeThrowsAttempted = playerPeriodStats.FreeThrowsAttempted,
                TotalPoints = playerPeriodStats.Points,
                Blocks = playerPeriodStats.Blocks,
                Steals = playerPeriodStats.Steals,
                Assists = playerPeriodStats.Assists,
                TotalMinutesPlayed = playerPeriodStats.Minutes,

                OffensiveRebounds = playerPeriodStats.ReboundsOffensive,
                DefensiveRebounds = playerPeriodStats.ReboundsDefensive,
                TotalRebounds = playerPeriodStats.ReboundsTotal,

                PersonalFouls = playerPeriodStats.FoulsPersonal,
                TechnicalFouls = playerPeriodStats.FoulsTechnical,
                Turnovers = playerPeriodStats.Turnovers
            };
        }

        /// <summary>
        /// Offensive and defensive rebounds add player rebounds to team rebounds, so 8 player and 2
        /// team defensive rebounds give 10, while TotalRebounds is taken from the feed as given.
        /// </summary>
        private static StatsByPeriod MapTeamTotalStatsByPeriod(BoxScoreMessageTeamStats teamStats, int periodNumber)
        {
            return new StatsByPeriod
            {
                PeriodNumber = periodNumber,

                FieldGoalsMade = teamStats.FieldGoalsMade,
                FieldGoalsAttempted = teamStats.FieldGoalsAttempted,
                ThreePointersMade = teamStats.ThreePointersMade,
                ThreePointersAttempted = teamStats.ThreePointersAttempted,
                FreeThrowsMade = teamStats.FreeThrowsMade,
                FreeThrowsAttempted = teamStats.FreeThrowsAttempted,
                TotalPoints = teamStats.Points,
                Blocks = teamStats.Blocks,
                Steals = teamStats.Steals,
                Assists = teamStats.Assists,
                TotalMinutesPlayed = teamStats.Minutes,

                DefensiveRebounds = teamStats.ReboundsDefensive + teamStats.ReboundsTeamDefensive,
                OffensiveRebounds = teamStats.ReboundsOffensive + teamStats.ReboundsTeamOffensive,
                TotalRebounds = teamStats.ReboundsTotal,

                PersonalFouls = teamStats.FoulsPersonal,
                TechnicalFouls = teamStats.FoulsTechnical,
                Turnovers = teamStats.Turnovers,
                SecondsPlayedIndicator = null
            };
        }

        /// <summary>
        /// Percentages arrive as fractions and are stored as percentages rounded to one decimal,
        /// halves away from zero: 0.3125 becomes 31.3 and 0.4 becomes 40.
        /// </summary>
        private static Statistics MapTeamPlayerTotalStats(BoxScoreMessagePlayerStats playerStats)
        {
            return new Statistics
            {
                FieldGoalAttempted = playerStats.FieldGoalsAttempted,
                FieldGoalMade = playerStats.FieldGoalsMade,
                ThreePointersAttempted = playerStats.ThreePointersAttempted,
                ThreePointersMade = playerStats.ThreePointersMade,
                FreeThrowsAttempted = playerStats.FreeThrowsAttempted,
                FreeThrowsMade = playerStats.FreeThrowsMade,
                TotalPoints = playerStats.Points,
                Steals = playerStats.Steals,
                Assists = playerStats.Assists,
                BlockedShots = playerStats.Blocks,
                TotalMinutesPlayed = playerStats.Minutes,

                DefensiveRebounds = playerStats.ReboundsDefensive,
                OffensiveRebounds = playerStats.ReboundsOffensive,
                TotalRebounds = playerStats.ReboundsTotal,

                TechnicalFouls = playerStats.FoulsTechnical,
                PersonalFouls = playerStats.FoulsPersonal,
                Turnovers = playerStats.Turnovers,

                // JSON and legacy feed aggregates need the information differently for some reason.
                FieldGoalPercentage = Math.Round(playerStats.FieldGoalsPercentage * 100, 1, MidpointRounding.AwayFromZero),
                ThreePointerPercentage = Math.Round(playerStats.ThreePointersPercentage * 100, 1, MidpointRounding.AwayFromZero),
                FreeThrowPercentage = Math.Round(playerStats.FreeThrowsPercentage * 100, 1, MidpointRounding.AwayFromZero)
            };
        }

        /// <summary>
        /// Same layout as the player totals, except that offensive and defensive rebounds include
        /// team rebounds and SecondsPlayedIndicator is cleared.
        /// </summary>
        private static Statistics MapTeamTotalStatistics(BoxScoreMessageTeamStats teamTotal)
        {
            return new Statistics
            {
                FieldGoalAttempted = teamTotal.FieldGoalsAttempted,
                FieldGoalMade = teamTotal.FieldGoalsMade,
                ThreePointersAttempted = teamTotal.ThreePointersAttempted,
                ThreePointersMade = teamTotal.ThreePointersMade,
                FreeThrowsAttempted = teamTotal.FreeThrowsAttempted,
                FreeThrowsMade = teamTotal.FreeThrowsMade,
                TotalPoints = teamTotal.Points,
                Steals = teamTotal.Steals,
                Assists = teamTotal.Assists,
                BlockedShots = teamTotal.Blocks,
                TotalMinutesPlayed = teamTotal.Minutes,

                DefensiveRebounds = teamTotal.ReboundsDefensive + teamTotal.ReboundsTeamDefensive,
                OffensiveRebounds = teamTotal.ReboundsOffensive + teamTotal.ReboundsTeamOffensive,
                TotalRebounds = teamTotal.ReboundsTotal,

                TechnicalFouls = teamTotal.FoulsTechnical,
                PersonalFouls = teamTotal.FoulsPersonal,
                Turnovers = teamTotal.Turnovers,

                // JSON and legacy feed aggregates need the information differently for some reason.
                FieldGoalPercentage = Math.Round(teamTotal.FieldGoalsPercentage * 100, 1, MidpointRounding.AwayFromZero),
                ThreePointerPercentage = Math.Round(teamTotal.ThreePointersPercentage * 100, 1, MidpointRounding.AwayFromZero),
                FreeThrowPercentage = Math.Round(teamTotal.FreeThrowsPercentage * 100, 1, MidpointRounding.AwayFromZero),
                SecondsPlayedIndicator = null
            };
        }

        /// <summary>
        /// LeadTime is TimeLeading times 60, truncated toward zero by the int cast, so 12.5 gives
        /// 750 and 0.99 gives 59.
        /// </summary>
        private static SpecialStatistics MapTeamSpecialStatistics(BoxScoreMessageTeamStats teamTotal, HomeVisitor teamSite)
        {
            return new SpecialStatistics
            {
                TeamIndicator = teamSite,

                BenchPoints = teamTotal.BenchPoints,
                FastBreakPoints = teamTotal.FastBreakPointsMade,
                PointsInThePaint = teamTotal.PointsInThePaintMade,
                PointsOfTurnovers = teamTotal.PointsFromTurnovers,
                SecondChancePoints = teamTotal.SecondChancePointsMade,

                LeadTime = (int)(teamTotal.TimeLeading * 60),
                LargeLead = teamTotal.BiggestLead
            };
        }

        /// <summary>
        /// Maps false to False and true to True; the two helpers below follow the same pattern for
        /// YesNo and ZeroOne.
        /// </summary>
        private static TrueFalse MapTrueFalse(bool value)
        {
            return value == false ? TrueFalse.False : TrueFalse.True;
        }

        private static YesNo MapYesNo(bool value)
        {
            return value == false ? YesNo.No : YesNo.Yes;
        }

        private static ZeroOne MapZeroOne(bool value)
        {
            return value == false ? ZeroOne.Zero : ZeroOne.One;
        }

        /// <summary>
        /// Formats with en-US abbreviated month names, the day without a leading zero and a
        /// four-digit year, whatever the machine's culture.
        /// </summary>
        public static string MapGenerated(DateTime dateTime)
        {
            return dateTime.ToString("MMM d, yyyy", CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// Clears every player's WasSubbedIn flag first, so afterwards it marks only players with a
        /// substitution-in action in this message. Actions with unmapped types are dropped, the
        /// rest are grouped by period, and each group replaces that period's Play array; periods
        /// absent from the message keep their earlier plays, and new periods are appended.
        /// </summary>
        public static void MapPlays(
          PlayByPlayMessage message,
          Game game,
          int homeTeamNumber,
          int currentPeriod,
          SetupMessagePeriods periodsSetup)
        {
            foreach (var player in game.Teams.SelectMany(t => t.Players))
            {
                player.WasSubbedIn = false;
            }

            var outputPlays =
                  message.Actions.Select(action => MapPlay(action, game, homeTeamNumber, periodsSetup.Number))
                    .Where(play => play != null).ToList();

            var groupPeriods = outputPlays.GroupBy(x => x.PeriodNumber).ToList();

            var finalGamePeriods = game.Plays.Period.ToList();

            foreach (var group in groupPeriods)
            {
                var periodNumber = group.Key;

                var period = finalGamePeriods.FirstOrDefault(x => x.PeriodNumber == periodNumber);
                if (period == null)
                {
                    period = new Period { PeriodNumber = periodNumber };
                    finalGamePeriods.Add(period);
                }

                // Periods up to the regulation count get the regulation length and later ones the
                // overtime length, written as "mm:ss", so 10 and 5 minutes give "10:00" and
                // "05:00".
                period.Time = MinutesToGameClock(periodNumber <= periodsSetup.Number ? periodsSetup.Length : periodsSetup.ExtraTimeLength);

                period.Play = group.ToArray();

                // Periods before the current one get a clock of "00:00"; the current and later
                // periods keep whatever clock they had.
                if (periodNumber < currentPeriod)
                {
                    period.Clock = new Clock
                    {
                        Time = FormatGameClock(TimeSpan.Zero)
                    };
                }
            }

            game.Plays.Period = finalGamePeriods.ToArray();
        }

        /// <summary>
        /// Returns null for action types with no output action, and MapPlays drops those. Otherwise
        /// fills action, subtype, period, position, side, clock and scores, and when the action
        /// names a team, looks up the team and player for team id, shirt number and check name.
        /// </summary>
        private static Play MapPlay(PlayByPlayAction action, Game game, int homeTeamNumber, int numberOfRegulationPeriods)
        {
            var actionType = MapActionType(action.ActionType, action.Success == 1);

            if (!actionType.HasValue)
            {
                return null;
            }

            var actionTypeSubtype = MapActionSubtype(action);

            var outputPlay = new Play
            {
                Action = actionType.Value,
                ActionType = actionTypeSubtype.GetValueOrDefault(),
                ActionTypeSpecified = actionTypeSubtype.HasValue,
                PeriodNumber = GetPeriodNumber(action, numberOfRegulationPeriods),
                X = action.X.GetValueOrDefault(),
                XSpecified = action.X.HasValue,
                Y = action.Y.GetValueOrDefault(),
                YSpecified = action.Y.HasValue,
                Side = MapSide(action.Side),
                GameClock = MapGameClock(action.Clock)
            };

            // Playbyplay does not emit shirt numbers, we will need
            // to implement some look ups for that
            // Same with the CheckName.
            outputPlay.TeamId = string.Empty;
            outputPlay.ShirtNumber = string.Empty;

            // Set to Home Score - or Visitor if flipped off.
            // These will get flipped eventually.
            outputPlay.HomeScore = homeTeamNumber == 1 ? action.Score1 : action.Score2;
            // With homeTeamNumber 2 and feed Score1 40, Score2 38, HomeScore is 38 and
            // VisitorScore is 40; any home number other than 1 is handled like 2.
            outputPlay.VisitorScore = homeTeamNumber == 1 ? action.Score2 : action.Score1;

            // InPaint is Yes only for the in-the-paint area, and FastBreak only when the action
            // carries a fast-break qualifier.
            outputPlay.InPaint = MapYesNo(action.Area == ActionArea.InThePaint);
            outputPlay.FastBreak = MapYesNo(action.HasQualifier(ActionQualifier.FastBreak));

            // Playbyplay statistics does not include any team totals even team turnovers.
            // However, we may want to include some special team-based information such
            // as scores.

            if (action.TeamNumber.HasValue)
            {
                // Any team number other than the home number counts as Visitor.
                outputPlay.TeamIndicator = action.TeamNumber == homeTeamNumber ? HomeVisitor.Home : HomeVisitor.Visitor;
                outputPlay.TeamIndicatorSpecified = true;

                // A missing or zero Pno marks a team play with shirt "TM" and check name "TEAM",
                // the same values as the surrogate player added in MapTeam.
                if (!action.Pno.HasValue || action.Pno == 0)
                {
                    outputPlay.ShirtNumber = "TM";
                    outputPlay.CheckName = "TEAM";
                }

                // Visitor plays read game.Teams[0] and home plays game.Teams[1], the order
                // MapTeams leaves after its swap.
                var team = outputPlay.TeamIndicator == HomeVisitor.Visitor ? game.Teams[0] : game.Teams[1];
                if (team != null)
                {
                    outputPlay.TeamId = team.TeamId;

                    if (action.Pno.HasValue && action.Pno != 0)
                    {
                        var player = team.GetPlayer(action.Pno.Value);
                        if (player != null)
                        {
                            // A player with a null number leaves ShirtNumber empty and CheckName
                            // unset.
                            if (player.Number != null)
                            {
                                outputPlay.ShirtNumber = player.Number;
                                outputPlay.CheckName = player.CheckName;
                            }

                            // Only a substitution whose subtype maps to In sets the flag;
                            // substitutions out leave it false.
                            if (actionType == Action.Sub && actionTypeSubtype == ActionType.In)
                            {
                                player.WasSubbedIn = true;
                            }
                        }
                    }
                }
            }

            return outputPlay;
        }

        /// <summary>
        /// Only Left and Right carry over; any other side becomes Unspecified.
        /// </summary>
        private static Side MapSide(ActionSide actionSide)
        {
            switch (actionSide)
            {
                case ActionSide.Left:
                    return Side.Left;
                case ActionSide.Right:
                    return Side.Right;
                default:
                    return Side.Unspecified;
            }
        }

        /// <summary>
        /// Regulation periods keep their number and overtime periods are counted after them: with 4
        /// regulation periods, overtime 1 becomes 5 and overtime 2 becomes 6.
        /// </summary>
        public static int GetPeriodNumber(IIdentifiableByPeriod item, int numberOfRegulationPeriods)
        {
            return item.PeriodType != PeriodType.Overtime ? item.PeriodNumber : item.PeriodNumber + numberOfRegulationPeriods;
        }

        /// <summary>
        /// Two-pointers, threes and free throws all become Good when success is true and Miss
        /// otherwise, with the kind of shot carried by the subtype. Types not listed return null
        /// and the action is dropped.
        /// </summary>
        private static Action? MapActionType(FeedActionType actionType, bool success)
        {
            switch (actionType)
            {
                case FeedActionType.Assist:
                    return Action.Assist;
                case FeedActionType.Block:
                    return Action.Block;
                case FeedActionType.Foul:
                    return Action.Foul;
                case FeedActionType.TwoPoints:
                case FeedActionType.ThreePoints:
                case FeedActionType.FreeThrow:
                    return success ? Action.Good : Action.Miss;
                case FeedActionType.Rebound:
                    return Action.Rebound;
                case FeedActionType.Steal:
                    return Action.Steal;
                case FeedActionType.TimeOut:
                    return Action.Timeout;
                case FeedActionType.Turnover:
                    return Action.Turnover;
                case FeedActionType.Substitution:
                    return Action.Sub;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null when the output has no subtype, which leaves ActionTypeSpecified false on
        /// the play.
        /// </summary>
        private static ActionType? MapActionSubtype(PlayByPlayAction action)
        {
            switch (action.ActionType)
            {
                case FeedActionType.ThreePoints:
                    return ActionType.ThreePoints;

                case FeedActionType.FreeThrow:
                    return ActionType.FreeThrow;

                case FeedActionType.TwoPoints:
                    return MapTwoPointSubtype(action.SubType);

                case FeedActionType.Rebound:
                    // A dead-ball qualifier overrides the side, so a dead-ball offensive or
                    // defensive rebound maps to DeadBall; rebounds with any other subtype get no
                    // subtype.
                    var deadBall = action.HasQualifier(ActionQualifier.DeadBall);
                    switch (action.SubType)
                    {
                        case ActionSubType.Defensive:
                            return deadBall ? ActionType.DeadBall : ActionType.Defensive;
                        case ActionSubType.Offensive:
                            return deadBall ? ActionType.DeadBall : ActionType.Offensive;
                        default:
                            return null;
                    }

                case FeedActionType.Foul:
                    switch (action.SubType)
                    {
                        // All four technical variants collapse into one Technical subtype.
                        case ActionSubType.Technical:
                        case ActionSubType.BenchTechnical:
                        case ActionSubType.CoachTechnical:
                        case ActionSubType.AdministrativeTechnical:
                            return ActionType.Technical;
                        default:
                            // Personal type foul, don't need the subtype.
                            return null;
                    }

                case FeedActionType.TimeOut:
                    return MapTimeoutSubtype(action);

                case FeedActionType.Substitution:
                    switch (action.SubType)
                    {
                        case ActionSubType.In:
                            return ActionType.In;
                        case ActionSubType.Out:
                            return ActionType.Out;
                        default:
                            return null;
                    }

                default:
                    return null;
            }
        }

        /// <summary>
        /// Seven jump shot variants map to Jumper and two layup variants to Layup; any other
        /// two-point subtype returns null.
        /// </summary>
        private static ActionType? MapTwoPointSubtype(ActionSubType subtype)
        {
            switch (subtype)
            {
                case ActionSubType.FadeAway:
                case ActionSubType.JumpShot:
                case ActionSubType.AlleyOop:
                case ActionSubType.FloatingJumpShot:
                case ActionSubType.StepBackJumpShot:
                case ActionSubType.PullUpJumpShot:
                case ActionSubType.TurnaroundJumpShot:
                    return ActionType.Jumper;

                case ActionSubType.Dunk:
                    return ActionType.Dunk;

                case ActionSubType.Layup:
                case ActionSubType.DrivingLayup:
                    return ActionType.Layup;

                case ActionSubType.TipIn:
                    return ActionType.TipIn;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Commercial maps to Media, Short to ThirtySeconds and Full to Team; other timeouts get no
        /// subtype.
        /// </summary>
        private static ActionType? MapTimeoutSubtype(PlayByPlayAction action)
        {
            switch (action.SubType)
            {
                case ActionSubType.Commercial:
                    return ActionType.Media;
                case ActionSubType.Short:
                    return ActionType.ThirtySeconds;
                case ActionSubType.Full:
                    return ActionType.Team;
                default:
                    return null;
            }
        }

        // The feed game clock has data in the form of "09:43:762" or "09:15:11" where the last one is hundredths of a second.
        // This snippet removes ":000" or ":00"
        private static string MapGameClock(string feedGameClock)
        {
            // The feed clock looks like "09:43:762" or "09:15:11". The text is cut at the last
            // colon only when a second colon follows one past index 0, so "09:43:762" becomes
            // "09:43". A clock with one colon, such as "09:43", and text with no colon come back
            // unchanged. A null clock throws here.
            var lastIndexOf = feedGameClock.LastIndexOf(":", StringComparison.InvariantCulture);
            var firstIndexOf = feedGameClock.IndexOf(":", StringComparison.InvariantCulture);
            return lastIndexOf > firstIndexOf && firstIndexOf > 0 ? feedGameClock.Substring(0, lastIndexOf) : feedGameClock;
        }

        /// <summary>
        /// The mm specifier shows only the minutes part of the TimeSpan, so zero gives "00:00" and
        /// ten minutes "10:00".
        /// </summary>
        private static string FormatGameClock(TimeSpan time)
        {
            return $"{time:mm\\:ss}";
        }

        private static string MinutesToGameClock(int minutes)
        {
            return FormatGameClock(TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// Reverses the home and visitor mark on per-period special and summary statistics, on
        /// every play and on by-period summaries, skipping any null collection. For Home and
        /// Visitor values, running it twice restores the original marks and scores.
        /// </summary>
        public static void FlipTeamIndicator(Game game)
        {
            // The mapping sets it up as 1 for home team.  The current way the publishing code works
            // is to start those at zero. Now if we map it directly to zero it'll break.  So we have to
            // flip it before sending it to the publisher.  Doing it this way, also means that the publisher
            // code doesn't need to know anything about it.

            // Code in PlayByPlayPublisher transforms the Visitor-Home order to Home-Visitor.

            var plays = game.Plays?.Period;
            if (plays != null)
            {
                foreach (var period in plays)
                {
                    FlipTeamIndicator(period.SpecialStatistics);
                    FlipTeamIndicator(period.SummaryStatistics);
                    FlipTeamIndicator(period.Play);
                }
            }

            var boxScores = game.ByPeriodSummaries?.ByPeriodSummary;
            if (boxScores != null)
            {
                foreach (var boxScore in boxScores)
                {
                    FlipTeamIndicator(boxScore.Special);
                    FlipTeamIndicator(boxScore.Summary);
                }
            }
        }

        /// <summary>
        /// Plays marked Visitor take the id of game.Teams[0] and all other plays the id of
        /// game.Teams[1]. Null periods and periods without plays are skipped, and nothing changes
        /// when Plays or its periods are missing.
        /// </summary>
        public static void UpdatePlayTeam(Game game)
        {
            var homeTeamId = game.Teams[0].TeamId;
            var visitorTeamId = game.Teams[1].TeamId;

            var plays = game.Plays?.Period;

            if (plays == null)
            {
                return;
            }

            foreach (var period in plays.Where(x => x?.Play != null))
            {
                {
                    foreach (var play in period.Play)
                    {
                        play.TeamId = play.TeamIndicator == HomeVisitor.Visitor ? homeTeamId : visitorTeamId;
                    }
                }
            }
        }

        /// <summary>
        /// Flips each non-null item of a statistics array; a null array is ignored.
        /// </summary>
        private static void FlipTeamIndicator<T>(T[] items) where T : class, IIdentifiableByHomeVisitor
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                FlipTeamIndicator(item);
            }
        }

        /// <summary>
        /// Plays also swap HomeScore and VisitorScore, so a play with 40 home and 38 visitor ends
        /// with 38 home and 40 visitor, and its mark reversed.
        /// </summary>
        private static void FlipTeamIndicator(Play[] items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                FlipTeamIndicator(item);
                var visitorScore = item.HomeScore;
                item.HomeScore = item.VisitorScore;
                item.VisitorScore = visitorScore;
            }
        }

        private static void FlipTeamIndicator<T>(T item) where T : class, IIdentifiableByHomeVisitor
        {
            if (item != null)
            {
                item.TeamIndicator = Flip(item.TeamIndicator);
            }
        }

        /// <summary>
        /// Visitor becomes Home and every other value becomes Visitor.
        /// </summary>
        private static HomeVisitor Flip(HomeVisitor value)
        {
            return value == HomeVisitor.Visitor ? HomeVisitor.Home : HomeVisitor.Visitor;
        }
    }
}
