/*
 * Converts messages from a live basketball statistics feed into publishing data contracts, mostly
 * by filling in objects the caller passes in. MapTeams with a TeamsMessage builds the rosters,
 * puts the visitor at index 0 and returns the home team number. Box-score, play and score mapping
 * then rely on that order and that number. Box-score stats reach only players already on the
 * roster, so the teams message has to be mapped first. GetPeriodNumber numbers overtime periods
 * after regulation throughout. FlipTeamIndicator can later swap home and visitor across plays and
 * summaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Action = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.Action;
using ActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.ActionType;
using FeedActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts.ActionType;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed
{
    /// <summary>
    /// Holds no fields, so calls share no data except through the objects passed in.
    /// </summary>
    public static class GameDataMapper
    {
        /// <summary>
        /// Overwrites the status fields on each call. The clock string is shortened by
        /// MapGameClock. The period gets its running number, so overtime 1 of a four-period game is
        /// period 5. The clock counts as running only when the flag equals 1. The game is complete
        /// for either Finished or Complete. ForfeitedBy is cleared every time.
        /// </summary>
        public static void MapStatus(StatusMessage message, Status status, int numberOfRegulationPeriods)
        {
            status.GameClock = MapGameClock(message.Clock);
            status.CurrentPeriod = GetPeriodNumber(message.Period, numberOfRegulationPeriods);
            status.ClockRunning = MapTrueFalse(message.ClockRunning == 1);
            status.Complete = MapYesNo(message.Status == MatchStatus.Finished ||
                                       message.Status == MatchStatus.Complete);
            status.ForfeitedBy = null;
        }

        public static void MapVenue(MatchInformationMessage message, Venue venue)
        {
            venue.GameId = GetGameId(message.Match);
            // Parsing uses the current culture, and when it fails GameStartDate and GameStartTime
            // keep their previous values. Output is fixed to en-US, so a 14:05 start becomes
            // "02:05 PM".
            if (DateTime.TryParse(message.Match.MatchTime, out var dateTime))
            {
                venue.GameStartDate = dateTime.ToString("MM/dd/yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                venue.GameStartTime = dateTime.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
            }

            // A missing venue name becomes an empty string rather than null.
            venue.Location = message.Venue.VenueName ?? "";
            venue.NeutralGame = MapYesNo(message.Venue.IsNeutralVenue);
            venue.LeagueGame = MapYesNo(message.Match.InConference);
        }

        /// <summary>
        /// Picks the first usable identifier: a non-blank ExternalId, else a non-zero MatchId, else
        /// a non-zero MatchNumber, with numbers formatted in the invariant culture. Returns null
        /// when all three are unset, so GameId can end up null.
        /// </summary>
        private static string GetGameId(MatchInformationMessageMatch messageMatch)
        {
            if (!string.IsNullOrWhiteSpace(messageMatch.ExternalId))
            {
                return messageMatch.ExternalId;
            }
            if (messageMatch.MatchId != 0)
            {
                return messageMatch.MatchId.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }

            if (messageMatch.MatchNumber != 0)
            {
                return messageMatch.MatchNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }

            return null;
        }

        /// <summary>
        /// Fills team ids and names from a two-team message and throws for any other count. Ids
        /// prefer the long team code, as GetTeamId shows.
        /// </summary>
        public static void MapVenue(TeamsMessage message, Venue venue)
        {
            if (message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            var homeTeam = GetTeamsMessageTeam(message, HomeVisitor.Home);
            var visitingTeam = GetTeamsMessageTeam(message, HomeVisitor.Visitor);

            venue.HomeTeamId = GetTeamId(homeTeam.Detail);
            venue.HomeTeamName = homeTeam.Detail.TeamName;
            venue.AwayTeamId = GetTeamId(visitingTeam.Detail);
            venue.AwayTeamName = visitingTeam.Detail.TeamName;
        }

        /// <summary>
        /// The side is decided only from the first team's IsHomeCompetitor flag. For Home the flag
        /// must equal 1 and for Visitor it must equal 0; otherwise the second team is returned. So
        /// if Teams[0] has flag 1, Home yields Teams[0] and Visitor yields Teams[1].
        /// </summary>
        public static TeamsMessageTeam GetTeamsMessageTeam(TeamsMessage message, HomeVisitor homeVisitor)
        {
            int condition = homeVisitor == HomeVisitor.Home ? 1 : 0;
            return message.Teams[0].Detail.IsHomeCompetitor == condition ? message.Teams[0] : message.Teams[1];
        }

        /// <summary>
        /// A blank TeamCodeLong falls back to TeamCode, which is returned as it is.
        /// </summary>
        private static string GetTeamId(TeamsMessageDetail teamDetail)
        {
            return string.IsNullOrWhiteSpace(teamDetail.TeamCodeLong)
                ? teamDetail.TeamCode
                : teamDetail.TeamCodeLong;
        }

        /// <summary>
        /// Joins the officials in a fixed order: commissioner, then referees 1 to 3. Each is
        /// written as "First Family, " and any with an empty first name is skipped. With two
        /// listed, "A B, C D, " is cut at its last comma to "A B, C D". When nobody qualifies,
        /// Officials is left untouched.
        /// </summary>
        public static void MapVenue(OfficialsMessage message, Venue venue)
        {
            var officialNames = string.Empty;

            officialNames = AppendOfficial(officialNames, message.Commissioner);
            officialNames = AppendOfficial(officialNames, message.Referee1);
            officialNames = AppendOfficial(officialNames, message.Referee2);
            officialNames = AppendOfficial(officialNames, message.Referee3);

            if (string.IsNullOrEmpty(officialNames))
            {
                return;
            }

            venue.Officials = new Officials
            {
                Text = officialNames.Substring(0, officialNames.LastIndexOf(",", StringComparison.InvariantCulture))
            };

        }

        /// <summary>
        /// Only attendance comes from the summary message; the other venue fields are not touched.
        /// </summary>
        public static void MapVenue(SummaryMessage message, Venue venue)
        {
            venue.Attendance = message.Attendance.ToString();
        }

        /// <summary>
        /// An official is skipped only when the first name is empty. A missing family name still
        /// adds "First , ".
        /// </summary>
        private static string AppendOfficial(string officialNames, OfficialsMessageOfficial official)
        {
            if (string.IsNullOrEmpty(official.FirstName))
            {
                return officialNames;
            }

            return officialNames + official.FirstName + " " + official.FamilyName + ", ";
        }

        /// <summary>
        /// Copies the period count, period and overtime lengths, and personal-foul limit into a new
        /// Rules object. MapPlays reads the same Length and ExtraTimeLength fields as minutes.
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
        /// Both arrays must hold exactly two teams, or an InvalidOperationException is thrown.
        /// Output teams are matched to feed teams by TeamNumber, and one with no match keeps its
        /// old data.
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
                var feedTeam = message.Teams.FirstOrDefault(t => t.TeamNumber == outputTeam.TeamNumber);
                if (feedTeam != null)
                {
                    MapTeam(feedTeam, outputTeam);
                }
            }

            // Reorders the caller's array in place so the visitor sits at index 0 and the home
            // team at index 1. MapPlay and UpdatePlayTeam pick teams by these positions. Only one
            // swap is made, so this depends on the two teams having opposite indicators.
            if (outputTeams[0].TeamIndicator != HomeVisitor.Visitor)
            {
                var tempTeam = outputTeams[0];
                outputTeams[0] = outputTeams[1];
                outputTeams[1] = tempTeam;
            }

            // MapPlaysBoxScore and MapPlays use the returned home team number to split home and
            // visitor data. First throws if no team is marked Home.
            return outputTeams.First(t => t.TeamIndicator == HomeVisitor.Home).TeamNumber;
        }

        /// <summary>
        /// An explicit IsHomeCompetitor wins: 1 means home and any other value means visitor.
        /// Without it, team number 1 is taken as home.
        /// </summary>
        private static HomeVisitor GetTeamIndicator(TeamsMessageTeam feedTeam)
        {
            if (feedTeam.Detail.IsHomeCompetitor != null)
            {
                return feedTeam.Detail.IsHomeCompetitor == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
            }

            return feedTeam.TeamNumber == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
        }

        /// <summary>
        /// Updates the team in place. Roster entries are merged by Pno, so players missing from
        /// this message stay on the team.
        /// </summary>
        private static void MapTeam(TeamsMessageTeam feedTeam, Team team)
        {
            team.TeamIndicator = GetTeamIndicator(feedTeam);
            team.Name = feedTeam.Detail.TeamName;
            team.TeamId = GetTeamId(feedTeam.Detail);
            team.TeamCode = string.Empty;

            // TeamCode is the first run of digits in ExternalId, so "ABC123X45" gives "123". It
            // stays empty when there are no digits.
            if (!string.IsNullOrWhiteSpace(feedTeam.Detail.ExternalId))
            {
                var match = Regex.Match(feedTeam.Detail.ExternalId, @"\d+");
                if (match.Success)
                {
                    team.TeamCode = match.ToString();
                }
            }

            // Starts from a copy of the current roster, so an existing Player object is reused,
            // statistics included, when its Pno appears again.
            var players = team.Players?.ToList() ?? new List<Player>();

            foreach (var teamPlayer in feedTeam.Players)
            {
                var player = players.FirstOrDefault(x => x.Pno == teamPlayer.Pno);
                if (player != null)
                {
                    UpdatePlayer(player, teamPlayer);
                }
                else
                {
                    var newPlayer = new Player();
                    UpdatePlayer(newPlayer, teamPlayer);
                    players.Add(newPlayer);
                }
            }

            // A team pseudo-player with shirt "TM" and Pno -1 is added once. The check on Number
            // stops repeated calls from adding duplicates.
            if (players.All(p => p.Number != "TM"))
            {
                players.Add(new Player
                {
                    Pno = -1,
                    Number = "TM",
                    PlayerCode = "TM",
                    Name = "TEAM",
                    CheckName = "TEAM"
                });
            }

            // Order follows each player's SortableNumber, and the new array replaces the old
            // roster.
            team.Players = players.OrderBy(p => p.SortableNumber).ToArray();

            // Overwrites identity fields from the feed player. Name reads "Family, First", while
            // CheckName is upper-cased without the space, as "FAMILY,FIRST". Number and PlayerCode
            // both take the shirt number. Position keeps only its first letter, upper-cased, so
            // "guard" becomes "G", and a blank position becomes null.
            void UpdatePlayer(Player player, TeamsMessagePlayer by)
            {
                player.Pno = by.Pno;
                player.Name = by.FamilyName + ", " + by.FirstName;
                player.CheckName = FormatCheckName(by);
                player.Number = by.ShirtNumber;
                player.PlayerCode = by.ShirtNumber;
                player.IsStarter = MapZeroOne(by.IsStarter == 1);
                player.PlayerClass = MapPlayerClass(by.PlayerYear);
                player.PlayerOnCourt = MapYesNo(by.IsOnCourt == 1);
                player.Position = string.IsNullOrWhiteSpace(by.PlayingPosition)
                    ? null
                    : by.PlayingPosition.Substring(0, 1).ToUpperInvariant();
            }

            // Box-score mapping stamps the side onto SpecialStatistics, so it is synced again here
            // after the side has been recomputed.
            if (team.Totals?.SpecialStatistics != null)
            {
                team.Totals.SpecialStatistics.TeamIndicator = team.TeamIndicator;
            }
        }

        /// <summary>
        /// A missing or unrecognised enrollment year maps to Undefined.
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
        /// Upper-casing uses the invariant culture, so the result does not vary with the machine
        /// locale. No space follows the comma.
        /// </summary>
        private static string FormatCheckName(string familyName, string firstName)
        {
            return (familyName + "," + firstName).ToUpperInvariant();
        }

        /// <summary>
        /// Fills per-period team statistics for each period in the first team's period list. Period
        /// entries that do not exist yet are created, and ones the message does not mention are
        /// kept.
        /// </summary>
        public static void MapPlaysBoxScore(BoxScoreMessage message, Plays gamePlays, int homeTeamNumber,
            int numberOfRegulationPeriods)
        {
            var periods = gamePlays.Period.ToList();

            foreach (var periodBoxScore in message.Teams[0].Periods)
            {
                var periodNumberToUpdate = GetPeriodNumber(periodBoxScore, numberOfRegulationPeriods);
                var play = periods.FirstOrDefault(x => x.PeriodNumber == periodNumberToUpdate);
                if (play == null)
                {
                    play = new Period
                    {
                        PeriodNumber = periodNumberToUpdate
                    };
                    periods.Add(play);
                }

                // The period number also serves as a position in both teams' Periods arrays, so
                // those arrays must be in period order with no gaps. With four regulation periods,
                // the first overtime is period 5 and is read from index 4.
                var index = periodNumberToUpdate - 1;
                var (homeTeam, visitorTeam) = GetHomeAwayItems(message.Teams, homeTeamNumber); 

                // Both arrays are ordered visitor first, then home.
                play.SpecialStatistics = new[]
                {
                    MapSpecialStatistics(visitorTeam.Periods[index], HomeVisitor.Visitor),
                    MapSpecialStatistics(homeTeam.Periods[index], HomeVisitor.Home),
                };
                play.SummaryStatistics = new[]
                {
                    MapSummaryStatistics(visitorTeam.Periods[index], HomeVisitor.Visitor),
                    MapSummaryStatistics(homeTeam.Periods[index], HomeVisitor.Home),
                };
            }

            // The list copy lets new periods be added; writing it back publishes them.
            gamePlays.Period = periods.ToArray();
        }

        /// <summary>
        /// Returns the pair as (home, visitor). When the first team's number is not the home number
        /// the teams are swapped; otherwise they are kept. The second team's number is not checked.
        /// </summary>
        private static (T, T) GetHomeAwayItems<T>(IReadOnlyList<T> teams, int homeTeamNumber) where T : class, IIdentifiableByTeamNumber
        {
            return teams[0].TeamNumber != homeTeamNumber ? (teams[1], teams[0]) : (teams[0], teams[1]);
        }

        /// <summary>
        /// Copies one period's team totals, tagged with the side passed in.
        /// </summary>
        private static SummaryStatistics MapSummaryStatistics(PeriodBoxScore periodBoxScore, HomeVisitor teamSite)
        {
            return new SummaryStatistics()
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
        /// TimesLead takes the feed's lead-change count.
        /// </summary>
        private static SpecialStatistics MapSpecialStatistics(PeriodBoxScore periodBoxScore, HomeVisitor teamSite)
        {
            return new SpecialStatistics()
            {
                TeamIndicator = teamSite,
                BenchPoints = periodBoxScore.Team.BenchPoints,
                FastBreakPoints = periodBoxScore.Team.FastBreakPointsMade,
                PointsInThePaint = periodBoxScore.Team.PointsInThePaintMade,
                PointsOfTurnovers = periodBoxScore.Team.PointsFromTurnovers,
                SecondChancePoints = periodBoxScore.Team.SecondChancePointsMade,
                TimesTied = periodBoxScore.Team.TimesTied,
                TimesLead = periodBoxScore.Team.LeadChanges
            };
        }

        /// <summary>
        /// Uses the same two-team checks as the roster mapping. Each output team is matched by
        /// TeamNumber and gets totals, per-period stats and line scores. A team with no match is
        /// left as it was.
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
        /// Score is the game total. Line lists each period's points in feed order, overtime
        /// included, so periods of 20, 18, 22 and 25 give "20,18,22,25". LinePeriodScore is rebuilt
        /// from scratch on each call.
        /// </summary>
        private static void MapLineScores(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var linePeriodScores = new List<LinePeriodScore>();

            if (team.LineScore == null)
            {
                team.LineScore = new LineScore();
            }

            team.LineScore.Score = messageTeam.Total.Team.Points;
            foreach (var periodBoxScore in messageTeam.Periods)
            {
                linePeriodScores.Add(new LinePeriodScore
                {
                    PeriodNumber = GetPeriodNumber(periodBoxScore, numberOfRegulationPeriods),
                    Score = periodBoxScore.Team.Points
                });
            }

            team.LineScore.Line = string.Join(",", linePeriodScores.Select(x => x.Score));
            team.LineScore.LinePeriodScore = linePeriodScores.ToArray();
        }

        /// <summary>
        /// Rebuilds totals and per-period stats for a team and its players. Player and team stats
        /// must be in place before AdjustMinutesPlayed balances them, because it edits both
        /// players' totals and their per-period slots.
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

            foreach (var playerStats in messageTeam.Total.Players)
            {
                // Box-score players who are not on the roster are skipped, which is why the teams
                // message has to be mapped first.
                var player = team.GetPlayer(playerStats.Pno);
                if (player != null)
                {
                    player.Statistics = MapTeamPlayerTotalStats(playerStats);
                    // Slot i matches messageTeam.Periods[i]. A slot stays null when the player has
                    // no entry for that period, and the minute balancing skips such slots.
                    player.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];
                    for (int i = 0; i < messageTeam.Periods.Length; i++)
                    { 
                        var playerPeriodStats = messageTeam.Periods[i].Players.FirstOrDefault(x => x.Pno == player.Pno);
                        if (playerPeriodStats != null)
                        { 
                            var periodNumber = GetPeriodNumber(messageTeam.Periods[i], numberOfRegulationPeriods);
                            player.StatsByPeriod[i] = MapTeamPlayerStatsByPeriod(playerPeriodStats, periodNumber);
                        }
                    }
                }
            }

            // Team per-period stats use the same slot order as the players' stats.
            team.Totals.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];
            for (int i = 0; i < messageTeam.Periods.Length; i++)
            {
                var periodNumber = GetPeriodNumber(messageTeam.Periods[i], numberOfRegulationPeriods);
                team.Totals.StatsByPeriod[i] = MapTeamTotalStatsByPeriod(messageTeam.Periods[i].Team, periodNumber);
            }

            AdjustMinutesPlayed(team);

            // The player returned by GetSurrogateTeamPlayer gets only the team-credited counts:
            // team rebounds, team fouls and team turnovers, marked as team statistics, both in
            // total and per period.
            var surrogatePlayer = team.GetSurrogateTeamPlayer();
            if (surrogatePlayer != null)
            {
                surrogatePlayer.Statistics = MapTeamStatistics(messageTeam.Total.Team);
                surrogatePlayer.StatsByPeriod = new StatsByPeriod[messageTeam.Periods.Length];
                for (int i = 0; i < messageTeam.Periods.Length; i++)
                {
                    var periodStats = messageTeam.Periods[i];
                    surrogatePlayer.StatsByPeriod[i] = MapTeamStatsByPeriod(periodStats.Team, GetPeriodNumber(periodStats, numberOfRegulationPeriods));
                }
            }
        }

        /// <summary>
        /// Makes the players' whole minutes add up to the team's by moving single minutes; only
        /// players with statistics count. If their MinutesPlayed sum is short, players whose
        /// TotalMinutesPlayed exceeds MinutesPlayed gain one minute each, largest gap first, up to
        /// the shortfall. If the sum is over, players whose MinutesPlayed exceeds
        /// TotalMinutesPlayed lose one minute each. For example, a team total of 200 against a
        /// player sum of 198 gives one minute to each of the two players with the biggest gaps.
        /// With fewer eligible players than the difference, a gap remains.
        /// </summary>
        private static void AdjustMinutesPlayed(Team team)
        {
            var teamMinutesPlayed = team.Totals.Statistics.MinutesPlayed;
            var players = team.Players.Where(p => p.Statistics != null).ToArray();

            var playersMinutesPlayed = players.Sum(p => p.Statistics.MinutesPlayed);
            if (playersMinutesPlayed < teamMinutesPlayed)
            {
                foreach (var player in players.Where(p => p.Statistics.TotalMinutesPlayed > p.Statistics.MinutesPlayed)
                    .OrderByDescending(p =>
                        p.Statistics.TotalMinutesPlayed - p.Statistics.MinutesPlayed)
                    .Take(teamMinutesPlayed - playersMinutesPlayed))
                {
                    player.Statistics.MinutesPlayed += 1;
                    // "-" marks a player whose minutes were raised here.
                    player.Statistics.SecondsPlayedIndicator = "-";

                    // The same minute is added to the single period with the largest shortfall, so
                    // period minutes stay consistent with the total. Null period slots are
                    // skipped.
                    var periodStats = player.StatsByPeriod
                        ?.Where(s => s != null && s.MinutesPlayed < s.TotalMinutesPlayed)
                        .OrderByDescending(s => s.TotalMinutesPlayed - s.MinutesPlayed)
                        .FirstOrDefault();
                    if (periodStats != null)
                    {
                        periodStats.MinutesPlayed += 1;
                        periodStats.SecondsPlayedIndicator = "-";
                    }
                }
            }
            else if (playersMinutesPlayed > teamMinutesPlayed)
            {
                foreach (var player in players.Where(p => p.Statistics.TotalMinutesPlayed < p.Statistics.MinutesPlayed)
                    .OrderByDescending(p =>
                        p.Statistics.MinutesPlayed - p.Statistics.TotalMinutesPlayed)
                    .Take(playersMinutesPlayed - teamMinutesPlayed))
                {
                    // After a cut, the marker is "+" if the player is left at zero minutes and is
                    // cleared otherwise.
                    player.Statistics.MinutesPlayed -= 1;
                    player.Statistics.SecondsPlayedIndicator =
                        player.Statistics.MinutesPlayed == 0 ? "+" : null;

                    // Mirrors the increase path: the one period whose minutes exceed its total by
                    // the most loses the same minute, and null slots are skipped.
                    var periodStats = player.StatsByPeriod
                        ?.Where(s => s != null && s.TotalMinutesPlayed < s.MinutesPlayed)
                        .OrderByDescending(s => s.MinutesPlayed - s.TotalMinutesPlayed)
                        .FirstOrDefault();
                    if (periodStats != null)
                    {
                        periodStats.MinutesPlayed -= 1;
                        periodStats.SecondsPlayedIndicator =
                            periodStats.MinutesPlayed == 0 ? "+" : null;
                    }
                }
            }
        }

        /// <summary>
        /// Holds only what the feed credits to the team itself rather than to a player, marked with
        /// IsTeamStatistics.
        /// </summary>
        private static Statistics MapTeamStatistics(BoxScoreMessageTeamStats teamStats)
        {
            return new Statistics()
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

        private static StatsByPeriod MapTeamStatsByPeriod(BoxScoreMessageTeamStats teamStats, int periodNumber)
        {
            return new StatsByPeriod()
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
        /// Per-period player stats carry no shooting percentages. The feed's Minutes value goes to
        /// TotalMinutesPlayed.
        /// </summary>
        private static StatsByPeriod MapTeamPlayerStatsByPeriod(BoxScoreMessagePlayerStats playerPeriodStats, int periodNumber)
        {
            return new StatsByPeriod()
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
        /// Offensive and defensive rebounds add team rebounds to player rebounds, while
        /// TotalRebounds is copied as given.
        /// </summary>
        private static StatsByPeriod MapTeamTotalStatsByPeriod(BoxScoreMessageTeamStats teamStats, int periodNumber)
        {
            return new StatsByPeriod()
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
        /// Percentages arrive as fractions and are scaled to one decimal place, with midpoints
        /// rounded away from zero. For example, 0.4567 becomes 45.67 and then 45.7.
        /// </summary>
        private static Statistics MapTeamPlayerTotalStats(BoxScoreMessagePlayerStats playerStats)
        {
            return new Statistics()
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
                FieldGoalPercentage = Math.Round(playerStats.FieldGoalsPercentage * 100d, 1,
                    MidpointRounding.AwayFromZero),
                ThreePointerPercentage = Math.Round(playerStats.ThreePointersPercentage * 100d, 1,
                    MidpointRounding.AwayFromZero),
                FreeThrowPercentage = Math.Round(playerStats.FreeThrowsPercentage * 100d, 1, MidpointRounding.AwayFromZero)
            };
        }

        /// <summary>
        /// Team totals combine player and team rebounds as the per-period team stats do, and scale
        /// percentages as the player totals do.
        /// </summary>
        private static Statistics MapTeamTotalStatistics(BoxScoreMessageTeamStats teamTotal)
        {
            return new Statistics()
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
                FieldGoalPercentage = Math.Round(teamTotal.FieldGoalsPercentage * 100d, 1, MidpointRounding.AwayFromZero),
                ThreePointerPercentage = Math.Round(teamTotal.ThreePointersPercentage * 100d, 1,
                    MidpointRounding.AwayFromZero),
                FreeThrowPercentage = Math.Round(teamTotal.FreeThrowsPercentage * 100d, 1, MidpointRounding.AwayFromZero),
                SecondsPlayedIndicator = null
            };
        }

        /// <summary>
        /// LeadTime multiplies TimeLeading by 60 and truncates toward zero, so 12.51 gives 750.6
        /// and then 750.
        /// </summary>
        private static SpecialStatistics MapTeamSpecialStatistics(BoxScoreMessageTeamStats teamTotal, HomeVisitor teamSite)
        {
            return new SpecialStatistics()
            {
                TeamIndicator = teamSite,
                BenchPoints = teamTotal.BenchPoints,
                FastBreakPoints = teamTotal.FastBreakPointsMade,
                PointsInThePaint = teamTotal.PointsInThePaintMade,
                PointsOfTurnovers = teamTotal.PointsFromTurnovers,
                SecondChancePoints = teamTotal.SecondChancePointsMade,
                LeadTime = (int) (teamTotal.TimeLeading * 60),
                TimesLead = teamTotal.LeadChanges,
                TimesTied = teamTotal.TimesTied,
                LargeLead = teamTotal.BiggestLead,
            };
        }

        /// <summary>
        /// These three helpers turn a bool into the matching publishing enum.
        /// </summary>
        private static TrueFalse MapTrueFalse(bool value)
        {
            return value ? TrueFalse.True : TrueFalse.False;
        }

        private static YesNo MapYesNo(bool value)
        {
            return value ? YesNo.Yes : YesNo.No;
        }

        private static ZeroOne MapZeroOne(bool value)
        {
            return value ? ZeroOne.One : ZeroOne.Zero;
        }

        /// <summary>
        /// Uses an abbreviated en-US month name, a day without a leading zero and a four-digit
        /// year, whatever the machine culture.
        /// </summary>
        public static string MapGenerated(DateTime dateTime)
        {
            return dateTime.ToString("MMM d, yyyy", CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// Rebuilds plays for every period that has mapped actions in this message. Periods without
        /// any keep their previous plays.
        /// </summary>
        public static void MapPlays(PlayByPlayMessage message, Game game, int homeTeamNumber, int currentPeriod,
            SetupMessagePeriods periodsSetup)
        {
            // The reset must come before the query below is enumerated, because MapPlay sets
            // WasSubbedIn while the grouping runs. Only substitutions in this message end up
            // flagged.
            foreach (var player in game.Teams.SelectMany(t => t.Players))
            {
                player.WasSubbedIn = false;
            }

            // Deferred query: actions that MapPlay cannot map come back null and are dropped, and
            // the rest are grouped by period number.
            var playByPeriod =
                from action in message.Actions
                let play = MapPlay(action, game, homeTeamNumber, periodsSetup.Number)
                where play != null
                group play by play.PeriodNumber;

            var periods = game.Plays.Period.ToList();
            foreach (var byPeriod in playByPeriod)
            {
                var periodNumber = byPeriod.Key;
                var period = periods.FirstOrDefault(x => x.PeriodNumber == periodNumber);
                if (period == null)
                {
                    period = new Period
                    {
                        PeriodNumber = periodNumber
                    };
                    periods.Add(period);
                }

                // Period length is regulation or extra-time minutes, chosen by period number, so
                // 10 minutes gives "10:00" and 5 gives "05:00".
                period.Time = MinutesToGameClock(periodNumber <= periodsSetup.Number
                    ? periodsSetup.Length
                    : periodsSetup.ExtraTimeLength);
                // The period's plays are replaced, not appended to.
                period.Play = byPeriod.ToArray();

                // Periods before the current one show a stopped clock of "00:00". The current and
                // later periods keep their Clock.
                if (periodNumber < currentPeriod)
                {
                    period.Clock = new Clock
                    {
                        Time = FormatGameClock(TimeSpan.Zero)
                    };
                }
            }

            game.Plays.Period = periods.ToArray();
        }

        /// <summary>
        /// Returns null for feed action types that have no publishing action. Field goals and free
        /// throws become Good or Miss depending on whether Success equals 1.
        /// </summary>
        private static Play MapPlay(PlayByPlayAction action, Game game, int homeTeamNumber,
            int numberOfRegulationPeriods)
        {
            var playAction = MapActionType(action.ActionType, action.Success == 1);
            if (!playAction.HasValue)
            {
                return null;
            }

            var subActionType = MapActionSubtype(action);

            // Score1 belongs to team number 1, so when home is team 2 the scores swap: Score1 15
            // and Score2 12 give HomeScore 12 and VisitorScore 15. The Specified flags record
            // whether the optional subtype and coordinates were present.
            var play = new Play
            {
                Action = playAction.Value,
                ActionType = subActionType.GetValueOrDefault(),
                ActionTypeSpecified = subActionType.HasValue,
                PeriodNumber = GetPeriodNumber(action, numberOfRegulationPeriods),
                X = action.X.GetValueOrDefault(),
                XSpecified = action.X.HasValue,
                Y = action.Y.GetValueOrDefault(),
                YSpecified = action.Y.HasValue,
                Side = MapSide(action.Side),
                GameClock = MapGameClock(action.Clock),
                TeamId = string.Empty,
                ShirtNumber = string.Empty,
                HomeScore = homeTeamNumber == 1 ? action.Score1 : action.Score2,
                VisitorScore = homeTeamNumber == 1 ? action.Score2 : action.Score1,
                InPaint = MapYesNo(action.Area == ActionArea.InThePaint),
                FastBreak = MapYesNo(action.HasQualifier(ActionQualifier.FastBreak))
            };

            // Actions with no team keep an empty TeamId and ShirtNumber and leave
            // TeamIndicatorSpecified unset.
            if (action.TeamNumber != null)
            {
                play.TeamIndicator = action.TeamNumber == homeTeamNumber ? HomeVisitor.Home : HomeVisitor.Visitor;
                play.TeamIndicatorSpecified = true;

                // A missing or zero Pno marks a team action, shown as "TM" and "TEAM".
                var pno = action.Pno.GetValueOrDefault();
                if (pno == 0)
                {
                    play.ShirtNumber = "TM";
                    play.CheckName = "TEAM";
                }

                // Relies on the visitor-first order set by MapTeams.
                var team = play.TeamIndicator == HomeVisitor.Visitor ? game.Teams[0] : game.Teams[1];
                if (team != null)
                {
                    play.TeamId = team.TeamId;
                    if (pno != 0)
                    {
                        var player = team.GetPlayer(pno);
                        if (player != null)
                        {
                            // Shirt number and check name are copied only when the roster entry
                            // has a number; otherwise the empty shirt number stays.
                            if (player.Number != null)
                            {
                                play.ShirtNumber = player.Number;
                                play.CheckName = player.CheckName;
                            }

                            // Flags players who were subbed in; MapPlays clears the flag
                            // beforehand.
                            if (playAction == Action.Sub && subActionType == ActionType.In)
                            {
                                player.WasSubbedIn = true;
                            }
                        }
                    }
                }
            }

            return play;
        }

        /// <summary>
        /// Any side other than left or right is Unspecified.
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
        /// Overtime periods are counted after regulation, so overtime 2 in a game of four
        /// regulation periods becomes period 6. Other period types keep their own number.
        /// </summary>
        public static int GetPeriodNumber(IIdentifiableByPeriod item, int numberOfRegulationPeriods)
        {
            return item.PeriodType == PeriodType.Overtime ? item.PeriodNumber + numberOfRegulationPeriods : item.PeriodNumber;
        }

        /// <summary>
        /// Types missing from this switch return null, which makes MapPlay drop the action.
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
            }

            return null;
        }

        /// <summary>
        /// A null result leaves ActionTypeSpecified false in MapPlay.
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
                    // A dead-ball qualifier overrides the offensive or defensive subtype.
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
                    // Only the technical foul variants get a subtype; every other foul has none.
                    switch (action.SubType)
                    {
                        case ActionSubType.Technical:
                        case ActionSubType.BenchTechnical:
                        case ActionSubType.CoachTechnical:
                        case ActionSubType.AdministrativeTechnical:
                            return ActionType.Technical;
                        default:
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
        /// All jump-shot variants and alley-oops map to Jumper. Unlisted shots have no subtype.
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
        /// Commercial timeouts map to Media, short ones to ThirtySeconds and full ones to Team.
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

        /// <summary>
        /// Everything after the last colon is dropped when a second colon follows one past the
        /// first character. For example, "09:45:00" becomes "09:45", while "09:45" and a string
        /// with no colon are returned unchanged.
        /// </summary>
        private static string MapGameClock(string feedGameClock)
        {
            var lastIndex = feedGameClock.LastIndexOf(":", StringComparison.InvariantCulture);
            var firstIndex = feedGameClock.IndexOf(":", StringComparison.InvariantCulture);
            // Requiring firstIndex above 0 leaves a string that starts with a colon, such as
            // ":45:00", unchanged.
            if (lastIndex > firstIndex && firstIndex > 0)
            {
                return feedGameClock.Substring(0, lastIndex);
            }

            return feedGameClock;
        }

        /// <summary>
        /// Writes minutes and seconds with two digits each, so TimeSpan.Zero gives "00:00".
        /// </summary>
        private static string FormatGameClock(TimeSpan time)
        {
            return time.ToString(@"mm\:ss");
        }

        private static string MinutesToGameClock(int minutes)
        {
            return FormatGameClock(TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// Swaps home and visitor on every period's statistics and plays, play scores included, and
        /// on the by-period summaries. Missing collections are skipped.
        /// </summary>
        public static void FlipTeamIndicator(Game game)
        {
            foreach (var period in game.Plays?.Period ?? Enumerable.Empty<Period>())
            {
                FlipTeamIndicator(period.SpecialStatistics);
                FlipTeamIndicator(period.SummaryStatistics);
                FlipTeamIndicator(period.Play);
            }

            foreach (var period in game.ByPeriodSummaries?.ByPeriodSummary ?? Enumerable.Empty<ByPeriodSummary>())
            {
                FlipTeamIndicator(period.Special);
                FlipTeamIndicator(period.Summary);
            }
        }

        /// <summary>
        /// Sets each play's TeamId by array position from its indicator. Visitor plays get the id
        /// of Teams[0] and all others the id of Teams[1], matching the visitor-first order from
        /// MapTeams.
        /// </summary>
        public static void UpdatePlayTeam(Game game)
        {
            var homeTeam = game.Teams[0].TeamId;
            var visitorTeam = game.Teams[1].TeamId;

            foreach (var period in game.Plays?.Period ?? Enumerable.Empty<Period>())
            {
                if (period.Play != null)
                {
                    foreach (var play in period.Play)
                    {
                        play.TeamId = play.TeamIndicator == HomeVisitor.Visitor ? homeTeam : visitorTeam;
                    }
                }
            }
        }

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
        /// Plays also swap HomeScore and VisitorScore, so each score stays with its team after the
        /// sides flip.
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
                var temp = item.HomeScore;
                item.HomeScore = item.VisitorScore;
                item.VisitorScore = temp;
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
        /// Visitor becomes Home and any other value becomes Visitor, so applying it twice restores
        /// Home and Visitor values.
        /// </summary>
        private static HomeVisitor Flip(HomeVisitor value)
        {
            return value != HomeVisitor.Visitor ? HomeVisitor.Visitor : HomeVisitor.Home;
        }
    }
}
