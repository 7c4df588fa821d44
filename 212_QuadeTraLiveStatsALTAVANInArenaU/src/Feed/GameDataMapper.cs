/*
 * Copies data from the live volleyball feed's messages (status, match information, teams,
 * officials, summary, setup, box score and play-by-play) into the publishing data contracts,
 * mostly by writing into objects the caller passes in. The venue, status and breakdown mappers
 * treat feed team number 1 as home and 2 as visitor. MapTeams instead sets each team's side from
 * its IsHomeCompetitor flag and returns the home team number, which MapPlays takes as
 * homeTeamNumber. The box-score, on-court and play mappers rely on the players, set information
 * and surrogate TEAM player that MapTeams puts into each Team. Play-by-play actions become text
 * lines by looking back through earlier actions of the same set for the serve, set, attack or
 * block behind each point; the lines are then grouped per set, prefixed with starter lines and
 * numbered across the game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using System.Text.RegularExpressions;
using Attack = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Attack;
using ActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.ActionType;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Feed
{
    /// <summary>
    /// Stateless: every method works only on its arguments, so all state lives in the messages and
    /// the Game, Team and Venue objects the caller owns and passes in again on each update.
    /// </summary>
    public static class GameDataMapper
    {
        /// <summary>
        /// Overwrites the status fields from one status message. Complete is Yes only for
        /// MatchStatus.Complete. Set counts come from SetWon and current-set points from SetPoints
        /// of the score entries numbered 1 (home) and 2 (visitor). First throws
        /// InvalidOperationException if either entry is missing. numberOfRegulationPeriods is not
        /// read here.
        /// </summary>
        public static void MapStatus(StatusMessage message, Status status, int numberOfRegulationPeriods)
        {
            status.Complete = MapYesNo(message.Status == MatchStatus.Complete);
            status.HomeScore = message.Scores.First(Scores => Scores.TeamNumber == 1).SetWon;
            status.VisitorScore = message.Scores.First(Scores => Scores.TeamNumber == 2).SetWon;
            status.Game = message.GameSet.GameSet;
            
            // A possession of 0 or less leaves Serving at its previous value. 1 maps to Home and
            // any other positive number to Visitor.
            if (message.Possession > 0)
            {
                status.Serving = message.Possession == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
            }
            
            status.HomePoints = message.Scores.First(Scores => Scores.TeamNumber == 1).SetPoints;
            status.VisitorPoints = message.Scores.First(Scores => Scores.TeamNumber == 2).SetPoints;
        }
        
        /// <summary>
        /// Fills the game id, start date and time, arena, location, neutral and league flags,
        /// schedule note and notes from a match information message.
        /// </summary>
        public static void MapVenue(MatchInformationMessage message, Venue venue)
        {
            // The id is chosen by GetGameId in the order ExternalId, MatchId, MatchNumber, so it
            // can be null.
            venue.GameId = GetGameId(message.Match);

            // DateTime.TryParse uses the current culture. When MatchTime does not parse,
            // GameStartDate and GameStartTime keep whatever values they held before instead of
            // being cleared.
            if (DateTime.TryParse(message.Match.MatchTime, out var gameStart))
            {
                // Both strings are formatted with en-US rules: month/day/year for the date and a
                // 12-hour clock with AM/PM for the time, so a start at 19:30 gives "07:30 PM".
                venue.GameStartDate = gameStart.ToString("MM/dd/yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                venue.GameStartTime = gameStart.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
            }

            // Null venue name, suburb and round description become empty strings; the other fields
            // are copied as given.
            venue.Arena = message.Venue.VenueName ?? "";
            venue.Location = message.Venue.Suburb ?? "";
            venue.NeutralGame = MapYesNo(message.Venue.IsNeutralVenue);
            venue.LeagueGame = MapYesNo(message.Match.InConference);
            venue.ScheduleNote = message.Match.RoundDescription ?? "";
            // The Notes array is replaced each call with one Note per feed string, in feed order.
            // A message with no notes yields an empty array, not null.
            venue.Notes = new Note[message.Match_Notes.Length];

            for (int counter = 0; counter < message.Match_Notes.Length; counter++)
            {
                var noteValue = new Note {Text = message.Match_Notes[counter]};
                venue.Notes[counter] = noteValue;
            }
        }

        /// <summary>
        /// Picks the first usable identifier: a non-blank ExternalId, then a non-zero MatchId, then
        /// a non-zero MatchNumber, each number written with invariant digits. For example, a blank
        /// ExternalId with MatchId 4711 gives "4711". If none of them is set, the result is null.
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
        /// Sets the home and away team ids and names. It needs exactly two teams, numbered 1 (home)
        /// and 2 (visitor), and throws otherwise, either here or in GetTeamsMessageTeam.
        /// </summary>
        public static void MapVenue(TeamsMessage message, Venue venue)
        {
            if (message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            var homeFeedTeam = GetTeamsMessageTeam(message, HomeVisitor.Home);
            var visitorFeedTeam = GetTeamsMessageTeam(message, HomeVisitor.Visitor);

            venue.HomeTeamId = GetTeamId(homeFeedTeam.Detail);
            venue.HomeTeamName = homeFeedTeam.Detail.TeamName;
            venue.AwayTeamId = GetTeamId(visitorFeedTeam.Detail);
            venue.AwayTeamName = visitorFeedTeam.Detail.TeamName;
        }

        /// <summary>
        /// Home looks for team number 1 and any other value for team number 2. First throws when
        /// that number is absent from the message.
        /// </summary>
        public static TeamsMessageTeam GetTeamsMessageTeam(TeamsMessage message, HomeVisitor homeVisitor)
        {
            var teamNumberToFind = homeVisitor == HomeVisitor.Home ? 1 : 2;
            
            return message.Teams.First(Team => Team.TeamNumber == teamNumberToFind);
        }

        /// <summary>
        /// Prefers the long team code and falls back to the short one when the long code is null,
        /// empty or whitespace. For example, TeamCodeLong "  " with TeamCode "ABC" returns "ABC".
        /// </summary>
        private static string GetTeamId(TeamsMessageDetail teamDetail)
        {
            if (string.IsNullOrWhiteSpace(teamDetail.TeamCodeLong))
            {
                return teamDetail.TeamCode;
            }
            return teamDetail.TeamCodeLong;
        }

        /// <summary>
        /// Rebuilds the officials list as "FirstName FamilyName" plus a title.
        /// </summary>
        public static void MapVenue(OfficialsMessage message, Venue venue)
        {
            // When the message has no officials, the Officials array already on the venue is left
            // unchanged.
            if (message.Officials.Count() == 0) return;

            venue.Officials = new Official[message.Officials.Count()];
            var i = 0;
            foreach (var messageOfficial in message.Officials)
            {
                // Title is a direct enum cast from the feed type, so the feed and publishing
                // RefereeType enums must keep the same underlying values for each role.
                var officialVal = new Official() { Name = messageOfficial.FirstName + " " + messageOfficial.FamilyName, Title = (Compatibility.Volleyball.Publishing.DataContracts.RefereeType)messageOfficial.Type };
                venue.Officials[i] = officialVal;
                i++;
            }            
        }

        /// <summary>
        /// Attendance is written with the current culture's integer formatting.
        /// </summary>
        public static void MapVenue(SummaryMessage message, Venue venue)
        {
            venue.Attendance = message.Attendance.ToString();
        }

        /// <summary>
        /// Returns a new Rules object. The regular-set and last-set winning scores both come from
        /// the same pointsForWin setting.
        /// </summary>
        public static Rules MapRules(SetupMessage message)
        {
            return new Rules
            {
                WinningScoreSet = message.Settings.pointsForWin,
                WinningScoreLastSet = message.Settings.pointsForWin
            };
        }

        /// <summary>
        /// Maps both feed teams into the caller's two-element Team array, reorders it and returns
        /// the home team's TeamNumber. Throws InvalidOperationException unless both the message and
        /// the array hold exactly two teams.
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

            // Output teams are paired with feed teams by TeamNumber, which must already be set on
            // the output objects. An output team with no matching feed team keeps its previous
            // data.
            foreach (var outputTeam in outputTeams)
            {
                var feedTeam = message.Teams
                    .FirstOrDefault(t => t.TeamNumber == outputTeam.TeamNumber);
                if (feedTeam != null)
                {
                    MapTeam(feedTeam, outputTeam);
                }
        
            }
            
            // After mapping, the array is put visitor-first. If index 0 is not the visitor, the
            // two entries are swapped; for example [Home, Visitor] becomes [Visitor, Home], while
            // [Visitor, Home] stays as it is.
            if (outputTeams[0].TeamIndicator != HomeVisitor.Visitor)
            {
                var temp = outputTeams[0];
                outputTeams[0] = outputTeams[1];
                outputTeams[1] = temp;
            }
        
            // First throws if neither team ended up marked Home. The returned number is the value
            // MapPlays expects as homeTeamNumber.
            return outputTeams.First(t => t.TeamIndicator == HomeVisitor.Home).TeamNumber;
        }

        /// <summary>
        /// Rebuilds the on-court list from both teams' players. A player is listed when the last
        /// entry of their set information is Active.
        /// </summary>
        public static void MapTeamOnCourtList(Team[] gameTeams, Game game)
        {
            if (game.OnCourtList == null)
            {
                game.OnCourtList = new OnCourtList();
            }

            // The list starts empty on every call and replaces the previous array, so players who
            // left the court drop out.
            var onCourtPlayers = new List<OnCourt>();
            foreach (var team in gameTeams)
            {
                // Order by number length first, so that 2 comes before 10 and 13.
                foreach (var player in team.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList())
                {
                    // Players whose SetInformation is null or empty are never listed as on court.
                    if (player.SetInformation != null && player.SetInformation.Count() > 0)
                    {
                        // a player is on court when active in the last set
                        if (player.SetInformation.Last().Active)
                        {
                            var onCourt = new OnCourt()
                            {
                                TeamIndicator = team.TeamIndicator,
                                TeamId = team.TeamId,
                                Number = player.Number,
                                Name = player.Name
                            };

                            // Libero is written as "1" only for a libero in the last set; for
                            // other players the field is simply not set on the new entry.
                            if (player.SetInformation.Last().Libero)
                            {
                                onCourt.Libero = "1";
                            }

                            onCourtPlayers.Add(onCourt);
                        }
                    }
                }
            }

            game.OnCourtList.OnCourt = onCourtPlayers.ToArray();
        }

        /// <summary>
        /// Copies one feed team into a publishing team and merges its players into the existing
        /// roster, so repeated team messages update players instead of duplicating them.
        /// </summary>
        private static void MapTeam(TeamsMessageTeam feedTeam, Team team)
        {
            // Only IsHomeCompetitor == 1 counts as home; any other value, including 0, makes the
            // team the visitor.
            team.TeamIndicator = feedTeam.Detail.IsHomeCompetitor == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
            team.Name = feedTeam.Detail.TeamName;
            team.TeamId = GetTeamId(feedTeam.Detail);

            // TeamCode is reset to empty first, so a team whose ExternalId is blank or has no
            // digits ends up with an empty code rather than a stale one.
            team.TeamCode = string.Empty;
            if (!string.IsNullOrWhiteSpace(feedTeam.Detail.ExternalId))
            {
                // Keeps only the first run of digits in ExternalId; for example "ABC123X45" gives
                // "123".
                var m = Regex.Match(feedTeam.Detail.ExternalId, @"\d+");
                if (m.Success)
                {
                    team.TeamCode = m.ToString();
                }
            }

            // Players are matched by Pno. A matched player is updated in place, an unknown Pno is
            // appended as a new Player, and players missing from this feed message stay in the
            // roster.
            var teamPlayers = team.Players?.ToList() ?? new List<Player>();
            foreach (var teamPlayer in feedTeam.Players)
            {
                var existingPlayer = teamPlayers.FirstOrDefault(x => x.Pno == teamPlayer.Pno);
                if (existingPlayer != null)
                {
                    UpdatePlayer(existingPlayer, teamPlayer);
                }
                else
                {
                    var newPlayer = new Player();
                    UpdatePlayer(newPlayer, teamPlayer);
                    teamPlayers.Add(newPlayer);
                }
            }
            // Adds the surrogate TEAM player (Pno -1, Number "TM") once. On later calls it is
            // found by its Number and not added again.
            if (teamPlayers.All(p => p.Number != "TM"))
            {
                teamPlayers.Add(new Player { Pno = -1, Number = "TM", PlayerCode = "TM", Name = "TEAM", CheckName = "TEAM" });
            }

            // The surrogate's Played value is the largest number of set entries held by any real
            // player. For example, players with 3, 4 and 2 entries give TEAM Played = 4.
            int maxSets = 0;
            foreach (var item in teamPlayers)
            {
                if (item.Pno != -1 && item.SetInformation != null)
                {
                    if (item.SetInformation.Count() > maxSets)
                    {
                        maxSets = item.SetInformation.Count();
                    }
                }       
            }
            // The TM player always exists at this point because of the check above, so First
            // cannot fail here.
            teamPlayers.Where(x => x.Number == "TM").First().Played = maxSets;

            // Sorting by length before text puts shorter shirt numbers first; for example 2, 10,
            // 7, 13 become 2, 7, 10, 13.
            var sortedList = teamPlayers
               .OrderBy(x => x.Number.Length) // Order by number length first, so that 2 comes before 10 and 13.
               .ThenBy(x => x.Number)
               .ToList();

            // Local helper that copies one feed player onto a Player. It is used for both existing
            // and new players, so every mapped player gets the same fields rewritten.
            void UpdatePlayer(Player player, TeamsMessagePlayer ft)
            {
                player.Pno = ft.Pno;
                // Name is "FamilyName, FirstName". The play text builders depend on this comma
                // when they split the name into two parts.
                player.Name = ft.FamilyName + ", " + ft.FirstName;
                player.CheckName = FormatCheckName(ft);
                player.Number = ft.ShirtNumber;
                player.PlayerCode = ft.ShirtNumber;

                if (ft.SetInformation != null)
                {
                    // Stored set information is replaced only when the feed list is at least as
                    // long. A shorter feed list, such as 2 entries against 3 stored, keeps the
                    // stored entries.
                    if (player.SetInformation == null || ft.SetInformation.Count() >= player.SetInformation.Count())
                    {
                        player.SetInformation = ft.SetInformation;
                    }

                    // Played counts the feed's entries marked HasPlayed, even when the stored list
                    // was kept instead of the feed's.
                    player.Played = ft.SetInformation.Where(x => x.HasPlayed).Count();

                    // OnCourt is "Y" when the last stored set entry is Active and null otherwise.
                    // When the feed player has no set information at all, Played and OnCourt keep
                    // their old values.
                    if (player.SetInformation.Count() > 0 && player.SetInformation.Last().Active)
                    {
                        player.OnCourt = "Y";
                    }
                    else
                    {
                        player.OnCourt = null;
                    }
                }
            }

            team.Players = sortedList.ToArray();
        }

        /// <summary>
        /// Maps a nullable enrollment year to a player class. Both null and any unlisted year give
        /// Undefined.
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
        /// Builds the upper-case, invariant-culture form of "Family, First"; for example "Smith"
        /// and "Jo" give "SMITH, JO".
        /// </summary>
        private static string FormatCheckName(string familyName, string firstName)
        {
            return $"{familyName}, {firstName}".ToUpperInvariant();
        }

        /// <summary>
        /// Applies box-score data to the two teams: totals and player stats, attacks by game, and
        /// line scores. Throws InvalidOperationException unless both the message and the array hold
        /// exactly two teams. Teams are matched by TeamNumber, and a team missing from the message
        /// is skipped.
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
                var messageTeam = message.Teams
                    .FirstOrDefault(t => t.TeamNumber == team.TeamNumber);

                if (messageTeam != null)
                {
                    MapTeamTotalStatistics(messageTeam, team, numberOfRegulationPeriods);
                    MapTeamTotalAttacksByGame(messageTeam, team, numberOfRegulationPeriods);
                    MapLineScores(messageTeam, team, numberOfRegulationPeriods);
                }
            }
        }

        /// <summary>
        /// Rebuilds the line score from the team's per-set points, one LineGame per feed set in
        /// feed order.
        /// </summary>
        private static void MapLineScores(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var lineGames = new List<LineGame>();

            if (team.LineScore == null)
                team.LineScore = new LineScore();

            foreach (var items in messageTeam.Sets)
            {
                // The golden set gets a game number after the regulation sets through
                // GetPeriodNumber, and the decimal points are truncated to int by the cast.
                lineGames.Add(new LineGame() { Game = GetPeriodNumber(items, numberOfRegulationPeriods), Points = (int)items.Team.sPoints });                
            }
            // Line is the points joined by commas, e.g. sets of 25, 23 and 15 points give
            // "25,23,15".
            team.LineScore.Line = string.Join(",", lineGames.Select(x => x.Points));
            team.LineScore.LineGame = lineGames.ToArray();
        }

        /// <summary>
        /// Writes each team's sets-won count into its LineScore.Score. Throws
        /// InvalidOperationException unless there are exactly two score entries and two teams.
        /// </summary>
        public static void UpdateLineScores(StatusMessage message, Team[] teams)
        {
            if (message?.Scores == null || message.Scores.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams in teams message.");
            }

            if (teams == null || teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            foreach (var team in teams)
            {
                // First throws if the status message has no score entry for this team's number.
                var score = message.Scores.First(Scores => Scores.TeamNumber == team.TeamNumber).SetWon;

                LineScore currentTeamLineScore = teams.FirstOrDefault(t => t.TeamNumber == team.TeamNumber)?.LineScore;
                // If a team has no LineScore yet, the method returns at once, so later teams in
                // the array are not updated on that call either.
                if (currentTeamLineScore == null) return;

                currentTeamLineScore.Score = score;
            }
        }

        /// <summary>
        /// Builds the two breakdown entries of points won, per game and in total, each combining
        /// the scoring side's points with the errors made by the other side.
        /// </summary>
        public static void MapBreakDowns(BoxScoreMessage message, Game game, int numberOfRegulationPeriods)
        {
            if (message?.Teams == null || message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams in teams message.");
            }

            if (game.Teams == null || game.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            // The array is created only when missing. Both slots are overwritten at the end of
            // every successful call.
            if (game.BreakDowns == null)
            {
                game.BreakDowns = new BreakDown[2];
            }

            BoxScoreMessageTeam home = message.Teams.First(Teams => Teams.TeamNumber == 1);
            BoxScoreMessageTeam away = message.Teams.First(Teams => Teams.TeamNumber == 2);

            // The entry marked Visitor takes its points, kills, aces and blocks from feed team 2
            // and its errors from feed team 1. Ball-handling errors here are the sum of
            // ball-handling and set errors.
            var homeBreakDown = new BreakDown
            {
                TeamIndicator = HomeVisitor.Visitor,
                Points = (int)away.Total.Team.sPoints,
                Kills = away.Total.Team.sPointsFromAttack,
                Ace = away.Total.Team.sPointsFromServe,
                Block = (int)away.Total.Team.sPointsFromBlock,
                AttackErrors = home.Total.Team.sAttackError,
                ServiceErrors = home.Total.Team.sServeError,
                BallHandlingErrors = home.Total.Team.sBallHandlingError + home.Total.Team.sSetError,
            };

            var homeTeamGameSets = new List<BreakDownByGame>();
            // One entry per set of team 2. The errors for the same set come from team 1's set with
            // the same number, so First throws if team 1 lacks that set.
            foreach (var messageTeamPeriod in away.Sets)
            {
                int gameNumber = GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods);
                homeTeamGameSets.Add(new BreakDownByGame
                {
                    Game = gameNumber,
                    Points = (int)messageTeamPeriod.Team.sPoints,
                    Kills = messageTeamPeriod.Team.sPointsFromAttack,
                    Ace = messageTeamPeriod.Team.sPointsFromServe,
                    Block = (int)messageTeamPeriod.Team.sPointsFromBlock,

                    AttackErrors = home.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sAttackError,
                    ServiceErrors = home.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sServeError,
                    BallHandlingErrors = home.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sBallHandlingError + home.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sSetError,
                });
            }
            homeBreakDown.BreakDownByGame = homeTeamGameSets.ToArray();

            // Mirror of the entry above: the entry marked Home takes its points from feed team 1
            // and its errors from feed team 2.
            var visitorBreakDown = new BreakDown
            {
                TeamIndicator = HomeVisitor.Home,
                Points = (int)home.Total.Team.sPoints,
                Kills = home.Total.Team.sPointsFromAttack,
                Ace = home.Total.Team.sPointsFromServe,
                Block = (int)home.Total.Team.sPointsFromBlock,
                AttackErrors = away.Total.Team.sAttackError,
                ServiceErrors = away.Total.Team.sServeError,
                BallHandlingErrors = away.Total.Team.sBallHandlingError + away.Total.Team.sSetError,
            };

            var visitorTeamGameSets = new List<BreakDownByGame>();
            foreach (var messageTeamPeriod in home.Sets)
            {
                int gameNumber = GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods);
                visitorTeamGameSets.Add(new BreakDownByGame
                {
                    Game = gameNumber,
                    Points = (int)messageTeamPeriod.Team.sPoints,
                    Kills = messageTeamPeriod.Team.sPointsFromAttack,
                    Ace = messageTeamPeriod.Team.sPointsFromServe,
                    Block = (int)messageTeamPeriod.Team.sPointsFromBlock,

                    AttackErrors = away.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sAttackError,
                    ServiceErrors = away.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sServeError,
                    BallHandlingErrors = away.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sBallHandlingError + away.Sets.First(Sets => Sets.GameSet == gameNumber).Team.sSetError,
                });
            }
            visitorBreakDown.BreakDownByGame = visitorTeamGameSets.ToArray();

            // The order is fixed: slot 0 holds the Visitor-marked entry and slot 1 the Home-marked
            // entry.
            game.BreakDowns[0] = homeBreakDown;
            game.BreakDowns[1] = visitorBreakDown;
        }

        /// <summary>
        /// Rebuilds the per-set attack table: kills, truncated attack errors, attempts and hitting
        /// percentage.
        /// </summary>
        private static void MapTeamTotalAttacksByGame(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var attackGame = new List<AttackGame>();
            if (team.AttackbByGame == null)
                team.AttackbByGame = new AttackByGame();

            foreach (var items in messageTeam.Sets)
            {
                // The hitting percentage is rounded to three decimals without the leading zero, so
                // 0.2456 becomes ".246".
                attackGame.Add(new AttackGame()
                {
                    Game = GetPeriodNumber(items,numberOfRegulationPeriods),
                    Kills = items.Team.sPointsFromAttack,
                    Errors = (int)items.Team.sAttackErrorTotal,
                    TotalAttack = items.Team.sAttacks,
                    HittingPercentage = DecimalToStatCrewFormat(items.Team.sAttackPercentage, 3, ReplaceZero: true)
                });
            }
            team.AttackbByGame.AttackGame = attackGame.ToArray();
           
        }

        /// <summary>
        /// Replaces the team totals, then writes each box-score player's totals onto the roster
        /// player with the same Pno, and finally fills the surrogate TEAM player.
        /// </summary>
        private static void MapTeamTotalStatistics(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            var teamStatistics = messageTeam.Total.Team;
            if (team.Totals == null)
                team.Totals = new Totals();
            
            // If building the totals throws, the helper returns null, and Totals is left null.
            team.Totals = MapTeamTotalStatistics(teamStatistics);

            // Feed players whose Pno does not find a roster player are skipped, so MapTeams must
            // have added the roster first.
            foreach (var bps in messageTeam.Total.Players)
            {
                var teamPlayer = team.GetPlayer(bps.Pno);
                if (teamPlayer != null)
                {
                    MapTeamPlayerTotalStats(ref teamPlayer, bps);
                }
            }

            // map "TEAM" player
            var teamTotalPlayer = team.GetSurrogateTeamPlayer();
            // The surrogate TEAM player gets a stats object where only the team reception-error
            // count is supplied from the feed.
            var teamPlayerStats = new BoxScoreMessagePlayerStats() {
                sReceiveError = teamStatistics.sReceptionErrorforTeam
            };

            MapTeamPlayerTotalStats(ref teamTotalPlayer, teamPlayerStats);
        }

        /// <summary>
        /// Replaces all six stat groups of one player with string values taken from the feed stats.
        /// Rates use three decimals without a leading zero, e.g. 0.5 gives ".500".
        /// </summary>
        private static void MapTeamPlayerTotalStats(ref Player TeamPlayer, BoxScoreMessagePlayerStats playerStats)
        {
            TeamPlayer.PlayerAttacks = new Attack() {
                Kills = playerStats.sPointsFromAttack.ToString(),
                Errors = playerStats.sAttackErrorTotal.ToString(),
                TotalAttempts = playerStats.sAttacks.ToString(),
                AttackPercentage = DecimalToStatCrewFormat(playerStats.sAttackEfficiency, 3, ReplaceZero: true)

            };
            TeamPlayer.PlayerSets = new QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Set()
            {
                Assists = playerStats.sSetAssist.ToString(),
                Errors = playerStats.sSetError.ToString(),
                TotalAttempts = playerStats.sSets.ToString(),
                AssistPercentage = DecimalToStatCrewFormat(playerStats.sSetPercentage, 3, ReplaceZero: true)
            };
            TeamPlayer.PlayerServes = new Serve() {
                Aces = playerStats.sPointsFromServe.ToString(),
                Errors = playerStats.sServeError.ToString(),
                TotalAttempts = playerStats.sServes.ToString(),
                ServicePercentage = DecimalToStatCrewFormat(playerStats.sServePercentage, 3, ReplaceZero: true)
            };
            TeamPlayer.PlayerDigs = new Defense() {
                Digs = playerStats.sDigs.ToString(),
                Errors = playerStats.sReceiveError.ToString(),
                TotalAttempts = playerStats.sReceives.ToString(),
                ReceptionPercentage = DecimalToStatCrewFormat(playerStats.sReceivePercentage, 3, ReplaceZero: true)
            };
            // A player's TotalBlocks is the integer sum of solo and assisted blocks, e.g. 2 solo
            // and 3 assists give "5".
            TeamPlayer.PlayerBlocks = new Block() { 
                BlockSolo = playerStats.sBlockSolo.ToString(),
                BlockAssists = playerStats.sBlockAssist.ToString(),
                BlockErrors = playerStats.sBlockError.ToString(),
                TotalBlocks = (playerStats.sBlockSolo + playerStats.sBlockAssist).ToString()
            };
            // Points always show one decimal, e.g. 12 gives "12.0", because ReplaceZero is false.
            TeamPlayer.PlayerMisc = new Misc()
            {
                BallHandlingErrors = playerStats.sBallHandlingError.ToString(),
                Points = DecimalToStatCrewFormat(playerStats.sPoints, 1, ReplaceZero: false)
            };
        }

        /// <summary>
        /// Builds the team totals from the team stats line. Any exception inside the block makes
        /// the method return null instead of a partial Totals.
        /// </summary>
        private static Totals MapTeamTotalStatistics(BoxScoreMessageTeamStats teamTotal)
        {
            try
            {
                // Unlike player totals, team TotalBlocks counts an assisted block as half, e.g. 3
                // solo and 8 assists give 3 + 4 = "7.0". Team Points is the sum of block, attack
                // and serve points, e.g. 7 + 40 + 5 gives "52.0".
                return new Totals() {
                    TotalAttacks = new Attack()
                    {
                        Kills = teamTotal?.sPointsFromAttack.ToString(),
                        Errors = teamTotal?.sAttackErrorTotal.ToString(),
                        TotalAttempts = teamTotal?.sAttacks.ToString(),
                        AttackPercentage = DecimalToStatCrewFormat(teamTotal.sAttackEfficiency, 3, ReplaceZero: true)
                    },
                    TotalSets = new QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Set()
                    {
                        Assists = teamTotal?.sSetAssist.ToString(),
                        Errors = teamTotal?.sSetError.ToString(),
                        TotalAttempts = teamTotal?.sSets.ToString(),
                        AssistPercentage = DecimalToStatCrewFormat(teamTotal.sSetPercentage, 3, ReplaceZero: true)
                    },
                    TotalServes = new Serve()
                    {
                        Aces = teamTotal?.sPointsFromServe.ToString(),
                        Errors = teamTotal?.sServeError.ToString(),
                        TotalAttempts = teamTotal?.sServes.ToString(),
                        ServicePercentage = DecimalToStatCrewFormat(teamTotal.sServePercentage, 3, ReplaceZero: true)
                    },
                    TotalDigs = new Defense()
                    {
                        Digs = teamTotal?.sDigs.ToString(),
                        Errors = teamTotal?.sReceiveError.ToString(),
                        TotalAttempts = teamTotal?.sReceives.ToString(),
                        ReceptionPercentage = DecimalToStatCrewFormat(teamTotal.sReceivePercentage, 3, ReplaceZero: true)
                    },
                    TotalBlocks = new Block()
                    {
                        BlockSolo = teamTotal?.sBlockSolo.ToString(),
                        BlockAssists = teamTotal?.sBlockAssist.ToString(),
                        BlockErrors = teamTotal?.sBlockError.ToString(),
                        TotalBlocks = DecimalToStatCrewFormat((((decimal)teamTotal?.sBlockSolo) + ((decimal)teamTotal?.sBlockAssist / 2)), 1, ReplaceZero: false)
                    },
                    TotalMisc = new Misc()
                    {
                        BallHandlingErrors = teamTotal?.sBallHandlingError.ToString(),
                        Points = DecimalToStatCrewFormat(teamTotal.sPointsFromBlock + ((decimal)teamTotal.sPointsFromAttack) + ((decimal)teamTotal.sPointsFromServe), 1, ReplaceZero: false)
                    }
                };
            }
            catch (Exception)
            {
            }

            return null;
        }

        private static TrueFalse MapTrueFalse(bool value)
        {
            return value ? TrueFalse.True : TrueFalse.False;
        }

        /// <summary>
        /// Converts a bool to the YesNo value used by the publishing contracts, which have no plain
        /// bool fields.
        /// </summary>
        private static YesNo MapYesNo(bool value)
        {
            return value ? YesNo.Yes : YesNo.No;
        }

        private static ZeroOne MapZeroOne(bool value)
        {
            return value ? ZeroOne.One : ZeroOne.Zero;
        }

        /// <summary>
        /// Formats a timestamp with an abbreviated English month, an unpadded day and a four-digit
        /// year, using en-US rules.
        /// </summary>
        public static string MapGenerated(DateTime dateTime)
        {
            var cultureInfo = CultureInfo.GetCultureInfo("en-US");
            return dateTime.ToString("MMM d, yyyy", cultureInfo);
        }

        /// <summary>
        /// Rebuilds the play-by-play text for every set present in the message. Each kept action
        /// becomes a Play, plays are grouped by set, and each set's list is replaced by starters
        /// plus plays. Every play in the game is then numbered in order. currentPeriod and
        /// periodsSetup are not read.
        /// </summary>
        public static void MapPlays(PlayByPlayMessage message, Game game, int homeTeamNumber, int currentPeriod,
            SetupMessageSettings periodsSetup)
        {
            // Actions are ordered by TimeActual. The look-back searches in MapPlay take the "last
            // earlier action" from this order, limited to actions with a smaller ActionNumber in
            // the same set.
            var orderedActions = message.Actions.OrderBy(x => x.TimeActual);

            var currentPlayNumber = 0;

            // currentPlayNumber is shared by reference across all MapPlay calls, and ToList forces
            // them to run once and in order. Null results (ignored actions) are dropped before
            // grouping by raw GameSet.
            var groupedPlays = orderedActions.Select(action => MapPlay(action, game, homeTeamNumber, orderedActions.ToList(), ref currentPlayNumber)).Where(play => play != null)
                             .ToList().GroupBy(x => x.GameSet);

            // Existing sets are reused by game number and new ones are appended. Sets that have no
            // actions in this message keep their earlier plays.
            var gameSets = game.Plays.GameSet.ToList();

            foreach (var grouped in groupedPlays)
            {
                var GameNumber = grouped.Key;

                var gameset = gameSets.FirstOrDefault(x => x.GameNumber == GameNumber);
                if (gameset == null)
                {
                    gameset = new GameSet() {
                        GameNumber = GameNumber
                    };
                    gameSets.Add(gameset);
                }

                // If MapStarters fails, the set's Play holds its plays without the starter lines.
                var starters = MapStarters(grouped.Where(x => x.GameSet == GameNumber).ToList(), game, GameNumber);
                // The set's Play array is fully replaced rather than appended to, so each message
                // must carry the whole set's actions.
                gameset.Play = starters;
                
            }

            // Numbers are rewritten from 1 across all sets in list order, including starter lines.
            // For example, a first set with 30 lines makes the second set start at 31.
            var standardInc = 0;
            foreach(var Games in gameSets)
            {
                foreach(var Plays in Games.Play)
                {
                    standardInc++;
                    Plays.Number = standardInc;
                }
            }

            game.Plays.GameSet = gameSets.ToArray();
        }

        /// <summary>
        /// Puts one starter line per team in front of a set's plays, e.g. "ABC starters: Smith, Jo;
        /// Lee, Al; libero Park, Kim." Team number 2's line ends up first and team number 1's
        /// second.
        /// </summary>
        private static Play[] MapStarters(List<Play> plays, Game game, int gameNumber)
        {
            try
            {
                string text = string.Empty;
                // Non-libero starters are listed first and liberos afterwards, each in the
                // shirt-number order used for rosters.
                var gameTeam = GetGameTeamByTeamNumber(1, game);
                text += gameTeam.TeamId + " starters:";
                var homePlayerList = gameTeam.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList();
                foreach (var HPlayer in homePlayerList)
                {
                    if(HPlayer.SetInformation != null)
                    {
                        // SetInformation is indexed by set number minus one, so every player with
                        // set data needs an entry for this set. A missing entry throws, and the
                        // catch then returns the set's plays without the starter lines.
                        if (!HPlayer.SetInformation[gameNumber - 1].Libero && HPlayer.SetInformation[gameNumber - 1].Starter)
                        {
                            // The name is split on its comma into family and first name, so a name
                            // without a comma throws, which is handled by the catch below.
                            text = text + " " + HPlayer.Name.Split(',')[0].TrimStart() + ", " + HPlayer.Name.Split(',')[1].Trim() + ";";
                        }
                    }
                }
                foreach (var HPlayer in homePlayerList)
                {
                    if (HPlayer.SetInformation != null)
                    {
                        if (HPlayer.SetInformation[gameNumber - 1].Libero)
                        {
                            text = text + " libero";
                            text = text + " " + HPlayer.Name.Split(',')[0].TrimStart() + ", " + HPlayer.Name.Split(',')[1].Trim() + ";";
                        }
                    }
                }
                // The last character is the trailing ";" after a name, and it is replaced by "."
                // to end the line. With no starters and no libero, the ":" after "starters" is
                // removed instead, giving "ABC starters.".
                text = text.Remove(text.Length - 1, 1);
                text += ".";
                var newHPlay = new Play()
                {
                    GameSet = gameNumber,
                    Text = text,
                };
                // Inserting at index 0 each time means the line added later (team number 2) ends
                // up ahead of the earlier one.
                plays.Insert(0,newHPlay);

                text = string.Empty;
                gameTeam = GetGameTeamByTeamNumber(2, game);
                text += gameTeam.TeamId + " starters:";
                var visitorPlayerList = gameTeam.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList();
                foreach (var VPlayer in visitorPlayerList)
                {
                    if (VPlayer.SetInformation!= null)
                    {
                        if (!VPlayer.SetInformation[gameNumber - 1].Libero && VPlayer.SetInformation[gameNumber - 1].Starter)
                        {
                            text = text + " " + VPlayer.Name.Split(',')[0].TrimStart() + ", " + VPlayer.Name.Split(',')[1].Trim() + ";";
                        }
                    }
                }
                foreach (var VPlayer in visitorPlayerList)
                {
                    if (VPlayer.SetInformation != null)
                    {
                        if (VPlayer.SetInformation[gameNumber - 1].Libero)
                        {
                            text = text + " libero";
                            text = text + " " + VPlayer.Name.Split(',')[0].TrimStart() + ", " + VPlayer.Name.Split(',')[1].Trim() + ";";
                        }
                    }
                }
                text = text.Remove(text.Length - 1, 1);
                text += ".";
                var newVPlay = new Play()
                {
                    GameSet = gameNumber,
                    Text = text,
                };
                plays.Insert(0, newVPlay);
                // Starter lines still have Number 0, so the stable sort by Number keeps them at
                // the front. The real numbers are assigned later in MapPlays.
                return plays.OrderBy(x => x.Number).ToArray();
            }
            catch (Exception ex)
            {
                // On any failure, lines already inserted still have Number 0 and are removed here,
                // so the set keeps only its numbered plays.
                return plays.Where(x => x.Number != 0).OrderBy(x => x.Number).ToArray();
            }
        }

        // creates the string representation of a play depending on a certain action.
        private static Play MapPlay(PlayByPlayAction action, Game game, int homeTeamNumber, List<PlayByPlayAction> gameActions, ref int currentPlayNumber) 
        {
            // Only POINT, TIMEOUT and SUBSTITUTION actions produce a Play. Any other action type,
            // and any point subtype without a branch, returns null and is dropped by MapPlays.
            Play play = null;
            ActionType? type = MapActionType(action.ActionType, action.Success == 1);
            if (!type.HasValue)
                return null;

            ActionSubType? subType = MapActionSubtype(action);
            string text = string.Empty;
            // Every play line shows the feed's scores on the home and visitor side by homeTeamNumber.
            var homeScore = (homeTeamNumber == 1 ? action.Score1 : action.Score2).ToString();
            var visitorScore = (homeTeamNumber == 1 ? action.Score2 : action.Score1).ToString();
            switch (type)
            {
                case ActionType.POINT:
                    if (!subType.HasValue)
                        return null;

                    switch (subType)
                    {
                        // Ace: the receiver is taken from the most recent reception error earlier
                        // in the same set. Last throws if there is none. The text is "[Server]
                        // Service ace (Receiver)".
                        case ActionSubType.Ace:
                            currentPlayNumber++;
                            
                            var previousAction = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber)
                                                            .Last(x => x.ActionType == ActionType.RECEPTION && x.SubType == ActionSubType.Error);
                            var aceTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                            var aceTeamPlayer = aceTeam.GetPlayer((int)action.Pno);
                            text = text + "[" + aceTeamPlayer.Name.Split(',')[0].TrimStart() + ", " + aceTeamPlayer.Name.Split(',')[1].Trim() + "]";

                            var errorTeam = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);
                            var errorPlayer = errorTeam.GetPlayer((int)previousAction.Pno);
                            text = text + " Service ace ";
                            // The surrogate TEAM player's name has no comma, so it is printed
                            // whole instead of being split into family and first name.
                            if (errorPlayer.Name != "TEAM")
                            {
                                text = text + "(" + errorPlayer.Name.Split(',')[0].TrimStart() + ", " + errorPlayer.Name.Split(',')[1].Trim() + ")";
                            }
                            else
                            {
                                text = text + "(" + errorPlayer.Name + ")";
                            }

                            play = new Play()
                            {
                                GameSet = action.GameSet,
                                Number = currentPlayNumber,
                                ServeTeam = aceTeam.TeamId,
                                Point = aceTeam.TeamId,
                                VisitorScore = visitorScore,
                                HomeScore = homeScore,
                                Text = text,
                            };
                            break;

                        // Point after an error: the kind of error is read from the action just
                        // before the point, and each kind has its own text. Any other preceding
                        // action type returns null after the play number has already been counted.
                        case ActionSubType.Error:
                            currentPlayNumber++;

                            var gameSetActions = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber);

                            var errorAction = gameSetActions.Last();
                            switch (errorAction.ActionType)
                            {
                                // service error
                                case ActionType.SERVE:
                                    // Service error: the server is both the bracketed name and
                                    // ServeTeam, while Point goes to the team on the point action.
                                    var serviceErrorTeam = GetGameTeamByTeamNumber(errorAction.TeamNumber, game);
                                    var serviceErrorTeamPlayer = serviceErrorTeam.GetPlayer((int)errorAction.Pno);
                                    text = text + "[" + serviceErrorTeamPlayer.Name.Split(',')[0].TrimStart() + ", " + serviceErrorTeamPlayer.Name.Split(',')[1].Trim() + "]";
                                    text += " Service error.";

                                    var errorTeamPlay = GetGameTeamByTeamNumber(action.TeamNumber, game);
                                    play = new Play()
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = serviceErrorTeam.TeamId,
                                        Point = errorTeamPlay.TeamId,
                                        VisitorScore = visitorScore,
                                        HomeScore = homeScore,
                                        Text = text,
                                    };
                                    break;
                                // attack error 
                                case ActionType.ATTACK:

                                    // Attack error: the bracketed name is the last server before
                                    // the point. The action just before the attack, when it is a
                                    // SET, supplies the setter shown as "(from ...)".
                                    var removedAttackAction = gameSetActions.Last(x => x.ActionType == ActionType.SERVE);
                                    var serveTrackTeam = GetGameTeamByTeamNumber(removedAttackAction.TeamNumber, game);
                                    var serveTeamPlayer = serveTrackTeam.GetPlayer((int)removedAttackAction.Pno);

                                    var attackErrorTeam = GetGameTeamByTeamNumber(errorAction.TeamNumber, game);
                                    var attackErrorTeamPlayer = attackErrorTeam.GetPlayer((int)errorAction.Pno);

                                    gameSetActions = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < errorAction.ActionNumber);
                                    errorAction = gameSetActions.Last();

                                    Player setPlayer = null;
                                    switch (errorAction.ActionType)
                                    {
                                        case (ActionType.SET):
                                            var attackGameTeam = GetGameTeamByTeamNumber(errorAction.TeamNumber, game);
                                            setPlayer = attackGameTeam.GetPlayer((int)errorAction.Pno);
                                            break;
                                    }                                   
                                    
                                    // The text is rebuilt from scratch here, e.g. "[Server] Attack
                                    // error by Hitter (from Setter)."
                                    text = "[" + serveTeamPlayer.Name.Split(',')[0].TrimStart() + ", " + serveTeamPlayer.Name.Split(',')[1].Trim() + "]";
                                    if (attackErrorTeamPlayer != null)
                                    {
                                        text = text + " Attack error by " + attackErrorTeamPlayer.Name.Split(',')[0].TrimStart() + ", " + attackErrorTeamPlayer.Name.Split(',')[1].Trim();
                                    }
                                    if(setPlayer != null)
                                    {
                                        text = text + " (from " + setPlayer.Name.Split(',')[0].TrimStart() + ", " + setPlayer.Name.Split(',')[1].Trim() + ")";
                                    }
                                    text += ".";

                                    var pointTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                                    play = new Play()
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = serveTrackTeam.TeamId,
                                        Point = pointTeam.TeamId,
                                        VisitorScore = visitorScore,
                                        HomeScore = homeScore,
                                        Text = text,
                                    };
                                    break;

                            // Type error set
                                case ActionType.SET:

                                    // Bad set: the last serve gives the bracketed server, and the
                                    // set action itself gives the player named in "Bad set by".
                                    var realServeAction = gameSetActions.Last(x => x.ActionType == ActionType.SERVE);

                                    var serveTeam = GetGameTeamByTeamNumber(realServeAction.TeamNumber, game); // serve team
                                    var playerServe = serveTeam.GetPlayer((int)realServeAction.Pno);

                                    var queryCounter = GetGameTeamByTeamNumber(errorAction.TeamNumber, game);
                                    var foundSetPlayer = queryCounter.GetPlayer((int)errorAction.Pno);

                                    text = "[" + playerServe.Name.Split(',')[0].TrimStart() + ", " + playerServe.Name.Split(',')[1].Trim() + "]";
                                    
                                    if (foundSetPlayer != null)
                                    {
                                        text = text + " Bad set by " + foundSetPlayer.Name.Split(',')[0].TrimStart() + ", " + foundSetPlayer.Name.Split(',')[1].Trim();
                                    }
                                    text += ".";

                                    var setErrorTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                                    play = new Play()
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = serveTeam.TeamId,
                                        Point = setErrorTeam.TeamId,
                                        VisitorScore = visitorScore,
                                        HomeScore = homeScore,
                                        Text = text,
                                    };
                                    break;

                            // Type error ball handling
                                case ActionType.BALLHANDLINGERROR:

                                    // Ball-handling error: same pattern, with the server in
                                    // brackets and the player on the error action in "Ball
                                    // Handling Error by".
                                    var realActionServe = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber).Last(x => x.ActionType == ActionType.SERVE);

                                    var serveBallHandlingTeam = GetGameTeamByTeamNumber(realActionServe.TeamNumber, game);
                                    var serveBallHandlingPlayer = serveBallHandlingTeam.GetPlayer((int)realActionServe.Pno);

                                    var ballHandlingTeam = GetGameTeamByTeamNumber(errorAction.TeamNumber, game);
                                    var ballHandlingPlayer = ballHandlingTeam.GetPlayer((int)errorAction.Pno);

                                    text = "[" + serveBallHandlingPlayer.Name.Split(',')[0].TrimStart() + ", " + serveBallHandlingPlayer.Name.Split(',')[1].Trim() + "]";
                                    if (ballHandlingPlayer != null)
                                    {
                                        text = text + " Ball Handling Error by " + ballHandlingPlayer.Name.Split(',')[0].TrimStart() + ", " + ballHandlingPlayer.Name.Split(',')[1].Trim();
                                    }
                                    text += ".";

                                    var pointBallHandlingTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                                    play = new Play()
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = serveBallHandlingTeam.TeamId,
                                        Point = pointBallHandlingTeam.TeamId,
                                        VisitorScore = visitorScore,
                                        HomeScore = homeScore,
                                        Text = text,
                                    };
                                    break;  
                                default:
                                    return null;
                            }
                            break;
                        // Block point: the action just before the point is treated as a block by
                        // the scoring team. Its qualifier tells how many blockers there are: 1 for
                        // solo, 2 for a two-player assist and 3 for a three-player assist.
                        case ActionSubType.Block:
                            currentPlayNumber++;

                            var gameActionsBlockGame = gameActions.Where(x => x.GameSet == action.GameSet  && x.ActionNumber < action.ActionNumber);

                            var previousActionBlockGame = gameActionsBlockGame.Last();

                            var previousActionBlockGameTeam = GetGameTeamByTeamNumber(previousActionBlockGame.TeamNumber, game);

                            Player player1 = null;
                            Player player2 = null;
                            Player player3 = null;

                            if (previousActionBlockGame.Qualifiers.Contains(ActionQualifier.BlockSolo))
                            {
                                player1 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);
                            }
                            else if (previousActionBlockGame.Qualifiers.Contains(ActionQualifier.BlockAssist2))
                            {
                                // For a two-player assist, the action before that block is read as
                                // the second blocker. All blockers are looked up in the first
                                // blocker's team.
                                player1 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);

                                gameActionsBlockGame = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < previousActionBlockGame.ActionNumber);
                                previousActionBlockGame = gameActionsBlockGame.Last();

                                player2 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);
                            }
                            else if (previousActionBlockGame.Qualifiers.Contains(ActionQualifier.BlockAssist3))
                            {
                                player1 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);

                                gameActionsBlockGame = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < previousActionBlockGame.ActionNumber);
                                previousActionBlockGame = gameActionsBlockGame.Last();

                                player2 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);

                                gameActionsBlockGame = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < previousActionBlockGame.ActionNumber);
                                previousActionBlockGame = gameActionsBlockGame.Last();

                                player3 = previousActionBlockGameTeam.GetPlayer((int)previousActionBlockGame.Pno);
                            }

                            // The blocked attack and the serve are searched among actions before
                            // the earliest blocker read. Last throws if no attack with the Blocked
                            // qualifier or no serve exists there.
                            var gameActionsAttackGame = gameActionsBlockGame.Last(x => x.ActionType == ActionType.ATTACK && x.Qualifiers.Contains(ActionQualifier.Blocked));

                            var blockTeam = GetGameTeamByTeamNumber(gameActionsAttackGame.TeamNumber, game);
                            var blockPlayer = blockTeam.GetPlayer((int)gameActionsAttackGame.Pno);

                            var serveAction = gameActionsBlockGame.Last(x => x.ActionType == ActionType.SERVE);

                            var serveBlockTeam = GetGameTeamByTeamNumber(serveAction.TeamNumber, game);
                            var serveBlockPlayer = serveBlockTeam.GetPlayer((int)serveAction.Pno);

                            // The text is "[Server] Attack error by Hitter (block by A; B; C)."
                            // Point goes to the blocking team.
                            text = text + "[" + serveBlockPlayer.Name.Split(',')[0].TrimStart() + ", " + serveBlockPlayer.Name.Split(',')[1].Trim() + "]";

                            text += " Attack error by ";
                            text = text + blockPlayer.Name.Split(',')[0].TrimStart() + ", " + blockPlayer.Name.Split(',')[1].Trim();

                            text += " (block by ";
                            text = text + player1.Name.Split(',')[0].TrimStart() + ", " + player1.Name.Split(',')[1].Trim();

                            if(player2 != null)
                            {
                                text = text + "; " + player2.Name.Split(',')[0].TrimStart() + ", " + player2.Name.Split(',')[1].Trim();
                            }
                            if(player3 != null)
                            {
                                text = text + "; " + player3.Name.Split(',')[0].TrimStart() + ", " + player3.Name.Split(',')[1].Trim();
                            }

                            text += ").";

                            play = new Play()
                            {
                                GameSet = action.GameSet,
                                Number = currentPlayNumber,
                                ServeTeam = serveBlockTeam.TeamId,
                                Point = previousActionBlockGameTeam.TeamId,
                                VisitorScore = visitorScore,
                                HomeScore = homeScore,
                                Text = text,
                            };
                            break;
                        // Kill: if the action just before the point is a BLOCK, that blocker is
                        // shown as "Block error by". The last attack gives the killer and the
                        // Point team.
                        case ActionSubType.Attack:
                            currentPlayNumber++;

                            var gameActionsErrorGame = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber);
                            var lastAttackKiller = gameActionsErrorGame.Last();

                            Player playerSetter = null;
                            switch (lastAttackKiller.ActionType)
                            {
                                case (ActionType.BLOCK):
                                    var blockerTeam = GetGameTeamByTeamNumber(lastAttackKiller.TeamNumber, game);
                                    playerSetter = blockerTeam.GetPlayer((int)lastAttackKiller.Pno);
                                    break;
                            }

                            lastAttackKiller = gameActionsErrorGame.Last(x => x.ActionType == ActionType.ATTACK);
                            var lastAttackKillerTeam = GetGameTeamByTeamNumber(lastAttackKiller.TeamNumber, game);
                            var lastAttackKillerPlayer = lastAttackKillerTeam.GetPlayer((int)lastAttackKiller.Pno);

                            // The setter is the action directly before the kill attack, used only
                            // when it is a SET. The server is the last serve before that attack.
                            gameActionsErrorGame = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < lastAttackKiller.ActionNumber);
                            var lastSetter = gameActionsErrorGame.Last();

                            Player lastSetterPlayer = null;
                            switch (lastSetter.ActionType)
                            {
                                case (ActionType.SET):
                                    var lastSetterTeam = GetGameTeamByTeamNumber(lastSetter.TeamNumber, game);
                                    lastSetterPlayer = lastSetterTeam.GetPlayer((int)lastSetter.Pno);
                                    break;
                            }

                            var serveControllerAction = gameActionsErrorGame.Last(x => x.ActionType == ActionType.SERVE);
                            var serveControllerTeam = GetGameTeamByTeamNumber(serveControllerAction.TeamNumber, game);
                            var serveControllerPlayer = serveControllerTeam.GetPlayer((int)serveControllerAction.Pno);

                            // The bracketed server name is written as "Family First" with a space.
                            // The other names in this text keep the comma, e.g. "[Smith Jo] Kill
                            // by Lee, Al from (Park, Kim)".
                            text = "[" + serveControllerPlayer.Name.Split(',')[0].TrimStart() + " " + serveControllerPlayer.Name.Split(',')[1].Trim() + "]";
                            text += " Kill by " + lastAttackKillerPlayer.Name.Split(',')[0].TrimStart() + ", " + lastAttackKillerPlayer.Name.Split(',')[1].Trim();
                            if(lastSetterPlayer != null)
                            {
                                text = text + " from (" + lastSetterPlayer.Name.Split(',')[0].TrimStart() + ", " + lastSetterPlayer.Name.Split(',')[1].Trim() + ")";
                            }
                            if(playerSetter != null)
                            {
                                text = text + ", Block error by " + playerSetter.Name.Split(',')[0].TrimStart() + ", " + playerSetter.Name.Split(',')[1].Trim();
                            }

                            play = new Play()
                            {
                                GameSet = action.GameSet,
                                Number = currentPlayNumber,
                                ServeTeam = serveControllerTeam.TeamId,
                                Point = lastAttackKillerTeam.TeamId,
                                VisitorScore = visitorScore,
                                HomeScore = homeScore,
                                Text = text,
                            };
                            break;
                        // Sanction: the point goes to the team on the action, and the text names
                        // the other team. No ServeTeam is set.
                        case ActionSubType.Sanction:
                            currentPlayNumber++;

                            var sanctionTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);

                            Team teamWithSanction = null;
                            if(action.TeamNumber == 1)
                            {
                                teamWithSanction = GetGameTeamByTeamNumber(2, game);
                            }
                            else
                            {
                                teamWithSanction = GetGameTeamByTeamNumber(1, game);
                            }

                            text = "Sanction To " + teamWithSanction.Name;
                            play = new Play()
                            {
                                GameSet = action.GameSet,
                                Number = currentPlayNumber,
                                Point = sanctionTeam.TeamId,
                                VisitorScore = visitorScore,
                                HomeScore = homeScore,
                                Text = text,
                            };
                            break;
                        default:
                            return null;
                    }
                    break;
                // Timeout: ServeTeam is the team of the last serve earlier in the set. Last throws
                // if no serve has happened yet in that set. Timeout plays carry no scores.
                case ActionType.TIMEOUT:
                    currentPlayNumber++;

                    var gameActionsTimeout = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber);
                    var pointTeamOfTimeout = GetGameTeamByTeamNumber(gameActionsTimeout.Last(x => x.ActionType == ActionType.SERVE).TeamNumber, game);

                    // A media timeout names no team. Any other timeout names the team on the
                    // action.
                    if (action.SubType == ActionSubType.Media)
                    {
                        text = "Timeout (MEDIA)";
                    }
                    else
                    {
                        var timeoutTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                        text = "Timeout " + timeoutTeam.Name;
                    }

                    play = new Play()
                    {
                        GameSet = action.GameSet,
                        Number = currentPlayNumber,
                        ServeTeam = pointTeamOfTimeout.TeamId,
                        Text = text,
                    };

                    break;
                // Substitutions only produce a play for the Out half. The action directly before
                // it is taken as the incoming player of the same team, giving "ABC subs: In;
                // Out.".
                case ActionType.SUBSTITUTION:

                    Player playerIn = null;
                    Player playerOut = null;

                    if (action.SubType == ActionSubType.Out)
                    {
                        currentPlayNumber++;

                        var subTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                        text = subTeam.TeamId + " subs: ";

                        playerOut = subTeam.GetPlayer((int)action.Pno);

                        var inAction = gameActions.Where(x => x.GameSet == action.GameSet && x.ActionNumber < action.ActionNumber).Last();
                        playerIn = subTeam.GetPlayer((int)inAction.Pno);

                        if(playerIn != null)
                        {
                            text = text + playerIn.Name.Split(',')[0].TrimStart() + ", " + playerIn.Name.Split(',')[1].Trim();
                        }
                        // When the outgoing player is the surrogate TEAM player, only the incoming
                        // name is written.
                        if(playerOut != null)
                        {
                            if (playerOut.Name != "TEAM")
                            {
                                text = text + "; " + playerOut.Name.Split(',')[0].TrimStart() + ", " + playerOut.Name.Split(',')[1].Trim();
                            }
                        }
                        text += ".";

                        play = new Play()
                        {
                            GameSet = action.GameSet,
                            Number = currentPlayNumber,
                            Text = text,
                        };
                    }
                    break;
            }

            // Null here means the action was an unhandled substitution subtype; POINT branches
            // that produce nothing return earlier.
            return play;
        }

        /// <summary>
        /// A null team number returns null. Otherwise First throws when the game has no team with
        /// that number.
        /// </summary>
        public static Team GetGameTeamByTeamNumber(int? TeamNumber, Game game)
        {
            if (!TeamNumber.HasValue)
                return null;

            return game.Teams.Where(x => x.TeamNumber == TeamNumber).First();
        }

        /// <summary>
        /// Counts ties and lead changes per set from the scores on POINT actions in time order,
        /// then stores per-set and total counts on the game.
        /// </summary>
        public static void MapLeadChanges(PlayByPlayMessage message, Game game)
        {
            var totalLeads = 0;
            var totalTies = 0;

            var leadChangeItems = new List<LeadChange>();

            var actions = message.Actions.Where(x => x.ActionType == ActionType.POINT);
            actions = actions.OrderBy(x => x.TimeActual);

            // With no POINT actions at all, the game's existing LeadChanges stays as it was.
            if(actions.Count() == 0)
            {
                return;
            }

            var maxGameSet = actions.Max(x => x.GameSet);

            // Sets run from 1 to the highest set number seen. A set with no points still gets an
            // entry with zero leads and ties.
            for(int gameSet = 1; gameSet <= maxGameSet; gameSet++)
            {
                int GameNumber = gameSet;
                int Score = 0;
                int Score2 = 0;
                int Ties = 0;
                int Leads = 0;

                var gameSetPoints = actions.Where(x => x.GameSet == gameSet);

                string previousTeam = "";
                string currentTeam = "";

                foreach (var point in gameSetPoints)
                {
                    Score = point.Score1;
                    Score2 = point.Score2;
                    
                    // A 0-0 score is skipped. Every later equal score counts as a tie, even when a
                    // team scores twice at the same level.
                    if (Score + Score2 >= 1)
                    {
                        if (Score == Score2)
                        {
                            Ties += 1;
                            totalTies += 1;
                        }
                        else
                        {
                            if (Score > Score2)
                            {
                                currentTeam = "HOME";
                            }
                            else
                            {
                                currentTeam = "VISITOR";
                            }

                            // A lead is counted each time the leading side differs from the last
                            // side that led. A tie does not reset that side, so home leading, tie,
                            // home leading counts once.
                            if (currentTeam != previousTeam)
                            {
                                Leads += 1;
                                previousTeam = currentTeam;
                            }
                        }
                    }
                }

                // The first lead of a set is not a change, so one is taken off. For example, 1-0,
                // 1-1, 1-2 gives Leads 2 - 1 = 1 and Ties 1.
                if(Leads > 0)
                {
                    Leads--;
                }

                var leadChangeItem = new LeadChange()
                {
                    Game = GameNumber,
                    Leads = Leads,
                    Ties = Ties,
                };

                leadChangeItems.Add(leadChangeItem);
            }

            // The total leads is the sum of the per-set counts. The total ties was counted
            // directly in the loop above.
            foreach(var item in leadChangeItems)
            {
                totalLeads = totalLeads + item.Leads;
            }

            var leadChanges = new LeadChanges();
            leadChanges.LeadChange = leadChangeItems.ToArray();
            leadChanges.Ties = totalTies;
            leadChanges.Leads = totalLeads;
            game.LeadChanges = leadChanges;
        }

        // maps the feed Side enum to Publishing Side enum.
        private static Side MapSide(ActionSide actionSide)
        {
            // Left and Right map across; every other feed side gives Unspecified.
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
        /// Regular sets keep their number, and a golden set is numbered after the regulation sets.
        /// For example, golden set 1 with 5 regulation sets gives 6.
        /// </summary>
        public static int GetPeriodNumber(IIdentifiableByGameSet item, int numberOfRegulationPeriods)
        {
            return item.GameSetType != GameSetType.GoldenSet
                ? item.GameSet
                : item.GameSet + numberOfRegulationPeriods;
        }

        /// <summary>
        /// Returns the same action type for the three kinds that produce plays and null for the
        /// rest. The success flag does not change the result.
        /// </summary>
        private static ActionType? MapActionType(ActionType actionType, bool success)
        {
            switch (actionType)
            {
                case ActionType.POINT:
                    return ActionType.POINT;
                case ActionType.TIMEOUT:
                    return ActionType.TIMEOUT;
                case ActionType.SUBSTITUTION:
                    return ActionType.SUBSTITUTION;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Keeps only the point subtypes MapPlay has branches for; any other subtype becomes null.
        /// </summary>
        private static ActionSubType? MapActionSubtype(PlayByPlayAction action)
        {
            switch (action.SubType)
            {
                case ActionSubType.Ace:
                    return ActionSubType.Ace;
                case ActionSubType.Error:
                    return ActionSubType.Error;
                case ActionSubType.Block:
                    return ActionSubType.Block;
                case ActionSubType.Attack:
                    return ActionSubType.Attack;
                case ActionSubType.Sanction:
                    return ActionSubType.Sanction;
                default:
                    return null;
            }
        }

        // converts the game clock into the format that's needed
        private static string MapGameClock(string feedGameClock)
        {
            // With two or more colons, everything from the last colon onwards is dropped, e.g.
            // "12:34:56" gives "12:34". A single colon, or a colon at index 0, returns the input
            // unchanged.
            var lastColumn = feedGameClock.LastIndexOf(":", StringComparison.InvariantCulture);
            var firstColumn = feedGameClock.IndexOf(":", StringComparison.InvariantCulture);
            if (lastColumn > firstColumn && firstColumn > 0)
            {
                return feedGameClock.Substring(0, lastColumn);
            }
            return feedGameClock;
        }

        // formats the gameclock to MM:SS
        private static string FormatGameClock(TimeSpan time)
        {
            // Only the minutes and seconds parts of the TimeSpan are written, each padded to two
            // digits.
            return time.ToString(@"mm\:ss");
        }

        private static string MinutesToGameClock(int minutes)
        {
            // Hours are not written by the format, so 5 gives "05:00" while 75 gives "15:00".
            var timeSpan = TimeSpan.FromMinutes(minutes);
            return FormatGameClock(timeSpan);
        }

        private static HomeVisitor Flip(HomeVisitor value)
        {
            // Returns the opposite side; any value other than Home becomes Home.
            return value == HomeVisitor.Home ? HomeVisitor.Visitor : HomeVisitor.Home;
        }

        /// <summary>
        /// Rounds to three decimals, then formats with the given number of decimals using invariant
        /// culture (which adds group separators above 999). With ReplaceZero, "0." is removed from
        /// the front, e.g. 0.2456 with 3 decimals gives ".246" and -0.1 gives "-.100".
        /// </summary>
        private static string DecimalToStatCrewFormat(decimal NumberToFormat, int DecimalsAfterZero, bool ReplaceZero = true)
        {
            string result = Math.Round(NumberToFormat, 3).ToString("N" + DecimalsAfterZero, System.Globalization.CultureInfo.InvariantCulture);
            // The replacement applies to every "0." in the string, not only a leading one.
            return ReplaceZero ? result.Replace("0.", ".") : result;
        }
    }
}
