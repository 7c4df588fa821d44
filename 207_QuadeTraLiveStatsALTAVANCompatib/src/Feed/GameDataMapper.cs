/*
 * Translates volleyball live-stats feed messages (status, match information, teams, officials,
 * summary, setup, box score and play-by-play) into the publishing data contracts: Status, Venue,
 * Rules, Team arrays and Game. The class keeps no state of its own, and most methods write into
 * objects the caller passes in. Team and player lookups by TeamNumber and Pno mean
 * MapTeams(TeamsMessage) has to populate rosters before the box score, on-court list and
 * play-by-play are mapped. MapTeams also puts the visitor first, and the play score columns read
 * game.Teams[0] on that basis. Play text is built by searching backwards through time-ordered
 * actions, and failures during play, starter or team-total mapping are caught and produce null.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using Attack = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Attack;
using Block = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Block;
using Defense = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Defense;
using LineGame = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.LineGame;
using Misc = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Misc;
using Player = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Player;
using Serve = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts.Serve;
using ActionType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.ActionType;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Static mapper with no fields, so callers can use it from anywhere without setup; callers
    /// pair it with their own Status, Venue, Team and Game instances and control the order of
    /// calls.
    /// </summary>
    public static class GameDataMapper
    {
        #region Public Methods

        /// <summary>
        /// Fills a Status from a StatusMessage, treating feed team number 1 as home and 2 as
        /// visitor for both sets won and current-set points. Each First call throws
        /// InvalidOperationException when the Scores array has no entry for that team number.
        /// </summary>
        public static void MapStatus(StatusMessage message, Status status, int numberOfRegulationPeriods)
        {
            // Complete is Yes only when the feed status equals MatchStatus.Complete; every other
            // status gives No.
            status.Complete = MapYesNo(message.Status == MatchStatus.Complete);
            // SetWon is the number of sets won, not points; the points of the current set are read
            // further down from SetPoints.
            status.HomeScore = message.Scores.First(Scores => Scores.TeamNumber == 1).SetWon;
            status.VisitorScore = message.Scores.First(Scores => Scores.TeamNumber == 2).SetWon;
            // The current set number is copied as the feed gives it, with no golden-set
            // renumbering through GetPeriodNumber.
            status.Game = message.GameSet.GameSet;
            // Possession of zero or below leaves Serving at whatever it held before, so a status
            // without possession does not clear the serving team.
            if (message.Possession > 0)
            {
                
                // Possession 1 means home; any other positive value, not just 2, is treated as
                // visitor.
                status.Serving = (message.Possession == 1 ? HomeVisitor.Home : HomeVisitor.Visitor);
            }
            status.HomePoints = message.Scores.First(Scores => Scores.TeamNumber == 1).SetPoints;
            status.VisitorPoints = message.Scores.First(Scores => Scores.TeamNumber == 2).SetPoints;            
        }
        /// <summary>
        /// Overload for match information: sets the game id, start date and time, arena, location,
        /// neutral and league flags, schedule note and notes on the given Venue.
        /// </summary>
        public static void MapVenue(MatchInformationMessage message, Venue venue)
        {
            // GetGameId can return null when the feed carries no usable identifier, in which case
            // GameId becomes null.
            venue.GameId = GetGameId(message.Match);

            DateTime dateTimeValue;
            // TryParse uses the current culture; when the match time cannot be parsed,
            // GameStartDate and GameStartTime keep their previous values instead of being cleared.
            if (DateTime.TryParse(message.Match.MatchTime, out dateTimeValue))
            {
                // Formats with the en-US culture so the separators are fixed regardless of the
                // server's culture.
                venue.GameStartDate = dateTimeValue.ToString("MM/dd/yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                // Twelve-hour clock with AM/PM marker; for example a parsed 19:05 becomes "07:05
                // PM".
                venue.GameStartTime = dateTimeValue.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
            }
            // Null venue fields become empty strings so the published venue never carries null for
            // arena, location or schedule note.
            venue.Arena = message.Venue.VenueName ?? "";
            venue.Location = message.Venue.Suburb ?? "";
            venue.NeutralGame = MapYesNo(message.Venue.IsNeutralVenue);
            venue.LeagueGame = MapYesNo(message.Match.InConference);
            venue.ScheduleNote = message.Match.RoundDescription ?? "";

            // The notes array is rebuilt from scratch on each call with one Note per feed note,
            // keeping feed order; an empty Match_Notes gives an empty array.
            venue.Notes = new Note[message.Match_Notes.Length];
            for (int i = 0; i < message.Match_Notes.Length; i++)
            {
                Note note = new Note();
                note.Text = message.Match_Notes[i];
                venue.Notes[i] = note;
            }            
        }

        /// <summary>
        /// Picks the game identifier in a fixed order of preference: a non-blank ExternalId, then a
        /// non-zero MatchId, then a non-zero MatchNumber; if none applies it returns null.
        /// </summary>
        private static string GetGameId(MatchInformationMessageMatch messageMatch)
        {
            if (!string.IsNullOrWhiteSpace(messageMatch.ExternalId))
            {
                return messageMatch.ExternalId;
            }

            if (messageMatch.MatchId != 0)
            {
                // Invariant formatting keeps the id free of culture group separators, so 12345 is
                // written as "12345".
                return messageMatch.MatchId.ToString(NumberFormatInfo.InvariantInfo);
            }

            if (messageMatch.MatchNumber != 0)
            {
                return messageMatch.MatchNumber.ToString(NumberFormatInfo.InvariantInfo);
            }

            return null;
        }

        /// <summary>
        /// Overload for the teams message: writes home and away ids and names into the Venue. The
        /// length check throws before any lookup when the feed does not carry exactly two teams.
        /// </summary>
        public static void MapVenue(TeamsMessage message, Venue venue)
        {
            if (message.Teams.Length != 2) throw new InvalidOperationException("Incorrect number of teams.");
           
            // Here home is simply team number 1 and visitor team number 2, independent of the
            // IsHomeCompetitor flag that MapTeam reads.
            TeamsMessageTeam homeTeam = GetTeamsMessageTeam(message, HomeVisitor.Home);
            TeamsMessageTeam visitingTeam = GetTeamsMessageTeam(message, HomeVisitor.Visitor);

            // Ids come from GetTeamId, so the long team code is used when present and the short
            // code otherwise.
            venue.HomeTeamId = GetTeamId(homeTeam.Detail);
            venue.HomeTeamName = homeTeam.Detail.TeamName;
            venue.AwayTeamId = GetTeamId(visitingTeam.Detail);
            venue.AwayTeamName = visitingTeam.Detail.TeamName;
        }

        /// <summary>
        /// Maps Home to feed team number 1 and Visitor to team number 2; First throws
        /// InvalidOperationException if that team number is absent.
        /// </summary>
        public static TeamsMessageTeam GetTeamsMessageTeam(TeamsMessage message, HomeVisitor homeVisitor)
        {
            return (homeVisitor == HomeVisitor.Home
                ? message.Teams.First(Team => Team.TeamNumber == 1)
                : message.Teams.First(Team => Team.TeamNumber == 2));
        }

        /// <summary>
        /// Prefers TeamCodeLong; when it is null, empty or whitespace the short TeamCode is
        /// returned as is, which may itself be empty.
        /// </summary>
        private static string GetTeamId(TeamsMessageDetail teamDetail)
        {
            return string.IsNullOrWhiteSpace(teamDetail.TeamCodeLong)
                ? teamDetail.TeamCode
                : teamDetail.TeamCodeLong;
        }

        /// <summary>
        /// Overload for officials: replaces venue.Officials with one Official per feed official, in
        /// feed order.
        /// </summary>
        public static void MapVenue(OfficialsMessage message, Venue venue)
        {
            // With no officials the method returns early and leaves any existing venue.Officials
            // untouched.
            if (message.Officials.Count() == 0) return;

            // The array is sized from the same count the loop walks, so index i stays within
            // bounds.
            venue.Officials = new Official[message.Officials.Count()];

            int i = 0;
            foreach (OfficialsMessageOfficial official in message.Officials)
            {                
                // The name is first name, a space, then family name; Title is a numeric cast of
                // the feed referee type into the publishing RefereeType, so the two enums are
                // expected to share underlying values.
                Official referee = new Official
                {
                    Name = official.FirstName + " " + official.FamilyName,
                    Title = (Publishing.DataContracts.RefereeType)official.Type,
                };
                venue.Officials[i] = referee;
                i++;
            }
        }

        /// <summary>
        /// Overload for the summary message: only attendance is copied, formatted with the current
        /// culture.
        /// </summary>
        public static void MapVenue(SummaryMessage message, Venue venue)
        {
            venue.Attendance = message.Attendance.ToString();
        }

        /// <summary>
        /// Builds Rules from the setup settings; both the regular set and the last set get the same
        /// winning score, because pointsForWin is the only setting read.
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
        /// Updates both output teams from the teams message, puts the visitor at index 0, and
        /// returns the TeamNumber of the home team. Both arrays must hold exactly two entries or
        /// InvalidOperationException is thrown before anything changes.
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

            foreach (Team outputTeam in outputTeams)
            {
                // Output teams are matched to feed teams by TeamNumber, so TeamNumber must already
                // be set on each output Team; a team with no match is left as it was.
                var feedTeam = message.Teams.FirstOrDefault(t => t.TeamNumber == outputTeam.TeamNumber);
                if (feedTeam != null)
                {
                    MapTeam(feedTeam, outputTeam);
                }
            }

            // Ensures index 0 holds the visitor. Example: after mapping [team 1 Home, team 2
            // Visitor], index 0 is not Visitor, so the entries swap to [team 2, team 1]. If both
            // teams were marked Home, the swap still leaves a Home team first.
            if (outputTeams[0].TeamIndicator != HomeVisitor.Visitor)
            {
                Team temp = outputTeams[0];
                outputTeams[0] = outputTeams[1];
                outputTeams[1] = temp;
            }

            // First throws when neither team is marked Home, for example when both feed teams have
            // IsHomeCompetitor other than 1.
            return outputTeams.First(t => t.TeamIndicator == HomeVisitor.Home).TeamNumber;
        }
        
        /// <summary>
        /// Rebuilds game.OnCourtList.OnCourt from the teams in array order, including each player
        /// whose most recent set entry is marked active.
        /// </summary>
        public static void MapTeamOnCourtList (Team[] gameTeams, Publishing.DataContracts.Game game)
        {
            // The container is created only if missing; its OnCourt array is always replaced
            // below, so earlier entries do not accumulate.
            if (game.OnCourtList == null)
                game.OnCourtList = new Publishing.DataContracts.OnCourtList();

            List<Publishing.DataContracts.OnCourt> onCourts = new List<Publishing.DataContracts.OnCourt>();

            foreach (Team team in gameTeams)
                foreach (Player teamPlayer in team.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList())
                    if (teamPlayer.SetInformation != null && teamPlayer.SetInformation.Count() > 0)
                        if (teamPlayer.SetInformation.Last().Active)
                        {
                            Publishing.DataContracts.OnCourt onCourt = new Publishing.DataContracts.OnCourt
                            {
                                TeamIndicator = team.TeamIndicator,
                                TeamId = team.TeamId,
                                Number = teamPlayer.Number,
                                Name = teamPlayer.Name
                            };

                            // Libero is taken from the latest set entry, so a player who was
                            // libero only in an earlier set is not flagged.
                            if (teamPlayer.SetInformation.Last().Libero)
                                onCourt.Libero = "1";
                            onCourts.Add(onCourt);         
                        }
            
            // An empty list produces an empty array rather than null.
            game.OnCourtList.OnCourt = onCourts.ToArray();
        }

        /// <summary>
        /// Copies team details and players from one feed team onto an existing Team. Players
        /// already held are updated in place by Pno and new ones are added, so statistics attached
        /// to existing Player objects survive a later teams message. Afterwards the roster always
        /// contains a "TM" surrogate and is sorted by shirt number.
        /// </summary>
        private static void MapTeam(TeamsMessageTeam feedTeam, Team team)
        {
            // Only IsHomeCompetitor equal to 1 marks home; any other value, including missing data
            // defaulting to zero, makes the team the visitor.
            team.TeamIndicator = feedTeam.Detail.IsHomeCompetitor == 1 ? HomeVisitor.Home : HomeVisitor.Visitor;
            team.Name = feedTeam.Detail.TeamName;
            team.TeamId = GetTeamId(feedTeam.Detail);
            // MapTeamRecords reads both statistics blocks, so a feed team without
            // CompetitionStatistics or ConferenceStatistics throws here.
            team.Record = MapTeamRecords(feedTeam);
            // TeamCode is reset first so that a blank or digit-free ExternalId results in an empty
            // code rather than a stale one.
            team.TeamCode = string.Empty;


            if (!string.IsNullOrWhiteSpace(feedTeam.Detail.ExternalId))
            {
                // Keeps only the first run of digits; for example an ExternalId of "ABC123-45"
                // gives a TeamCode of "123".
                Match match = Regex.Match(feedTeam.Detail.ExternalId, @"\d+");
                if (match.Success)
                {
                    team.TeamCode = match.ToString();
                }
            }

            // Works on a copy of the current roster; players who have dropped out of the feed are
            // kept, not removed.
            List<Player> players = team.Players?.ToList() ?? new List<Player>();
             

            foreach (TeamsMessagePlayer teamPlayer in feedTeam.Players)
            {
                // Players are matched by Pno, so a shirt-number change updates the existing entry
                // instead of creating a duplicate.
                Player player = players.FirstOrDefault(x => x.Pno == teamPlayer.Pno);
                if (player != null)
                {
                    UpdatePlayer(player, teamPlayer);
                }
                else
                {
                    Player newPlayer = new Player();
                    UpdatePlayer(newPlayer, teamPlayer);
                    players.Add(newPlayer);
                }
            }

            // If the player TEAM doesn't exist, need to add it here manually
            if (players.All(p => p.Number != "TM"))
            {
                // Pno -1 marks the surrogate, so it is skipped in the set count below and cannot
                // collide with a feed Pno.
                players.Add(new Player
                {
                    Pno = -1,
                    Number = "TM",
                    PlayerCode = "TM",
                    Name = "TEAM",
                    CheckName = "TEAM"
                });
            }

            // TotalSets is the largest set count among real players; for example rosters with 3, 4
            // and 4 set entries give the surrogate a Played value of 4.
            int TotalSets = 0;
            foreach (Player player in players)
                if (player.Pno != -1 && player.SetInformation != null && player.SetInformation.Count() > TotalSets)
                    TotalSets = player.SetInformation.Count();

            // First finds the surrogate whether it was added just now or already existed from a
            // previous call.
            players.Where(x => x.Number == "TM").First().Played = TotalSets;

            // Uses the same length-then-value ordering as the on-court list, so "2" comes before
            // "10" and the surrogate's "TM" falls by its length among two-character numbers.
            team.Players = players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList().ToArray();

            // Copies identity and per-set flags from a feed player onto a roster player. Name is
            // stored as "family, first", and the play-by-play and starter text later split it on
            // the comma.
            void UpdatePlayer(Player player, TeamsMessagePlayer teamPlayer)
            {
                player.Pno = teamPlayer.Pno;
                player.Name = teamPlayer.FamilyName + ", " + teamPlayer.FirstName;
                player.CheckName = FormatCheckName(teamPlayer);
                player.Number = teamPlayer.ShirtNumber;
                // PlayerCode and Number both hold the shirt number string.
                player.PlayerCode = teamPlayer.ShirtNumber;

                // When the feed has no set information, the stored list and the OnCourt, Libero
                // and MatchStarter flags are left exactly as they were.
                if (teamPlayer.SetInformation != null)
                {
                    // The feed list replaces the stored one only when it has at least as many
                    // sets, so a shorter update does not drop sets already held.
                    if (player.SetInformation == null || teamPlayer.SetInformation.Count() >= player.SetInformation.Count())
                        player.SetInformation = teamPlayer.SetInformation;
                    

                    // Played counts the sets marked HasPlayed in the feed list, even in the case
                    // where the stored longer list was kept.
                    player.Played = teamPlayer.SetInformation.Where(x => x.HasPlayed).Count();

                    // OnCourt is "Y" when the latest set entry is active and null otherwise,
                    // including when the list is empty.
                    if (player.SetInformation.Count() > 0 && player.SetInformation.Last().Active)
                        player.OnCourt = "Y";
                    else
                        player.OnCourt = null;

                    // Libero follows the same rule as OnCourt, based on the latest set entry.
                    if (player.SetInformation.Count() > 0 && player.SetInformation.Last().Libero)
                        player.Libero = "Y";
                    else
                        player.Libero = null;

                    // A match starter is a player who started the first set without being the
                    // libero there; example: Starter true and Libero false in set 1 gives "1",
                    // while Starter true and Libero true gives null.
                    if (player.SetInformation.Count() > 0 && player.SetInformation.First().Starter && !player.SetInformation.First().Libero)
                        player.MatchStarter = "1";
                    else
                        player.MatchStarter = null;
                }

            }
        }

        /// <summary>
        /// Formats the overall and conference records as "W-L,W-L"; for example 10 wins and 4
        /// losses overall and 3-1 in conference give "10-4,3-1".
        /// </summary>
        private static string MapTeamRecords(TeamsMessageTeam feedTeam)
        {
            return string.Format("{0}-{1},{2}-{3}",
                              feedTeam.CompetitionStatistics.Wins,
                              feedTeam.CompetitionStatistics.Losses,
                              feedTeam.ConferenceStatistics.Wins,
                              feedTeam.ConferenceStatistics.Losses);
        }

        /// <summary>
        /// Maps a nullable enrollment year to a player class; null and any value outside the four
        /// listed years give Undefined.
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

        /// <summary>
        /// Upper-cased version of the roster name, built from the same family and first names.
        /// </summary>
        private static string FormatCheckName(TeamsMessagePlayer teamPlayer)
        {
            return FormatCheckName(teamPlayer.FamilyName, teamPlayer.FirstName);
        }

        private static string FormatCheckName(string familyName, string firstName)
        {
            // Joins "family, first" and upper-cases it invariantly, so the result does not depend
            // on the server culture.
            return (familyName + ", " + firstName).ToUpperInvariant();
        }

        /// <summary>
        /// Overload for the box score: for each output team matched by TeamNumber, maps totals and
        /// player stats, attacks per set, and the line score. Players are found by Pno in the
        /// existing roster, so MapTeams(TeamsMessage) has to run first; the two-team checks throw
        /// before anything is written.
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

            foreach (Team team in teams)
            {
                var feedTeam = message.Teams.FirstOrDefault(t => t.TeamNumber == team.TeamNumber);
                if (feedTeam != null)
                {
                    // The order does not matter between these three calls, since each writes a
                    // different part of the Team.
                    MapTeamTotalStatistics(feedTeam, team, numberOfRegulationPeriods);
                    MapTeamTotalAttacksByGame(feedTeam, team, numberOfRegulationPeriods);
                    MapLineScores(feedTeam, team, numberOfRegulationPeriods);
                }
            }
        }

        /// <summary>
        /// Rebuilds the team's line score with one entry per feed set, in feed order; a golden set
        /// is renumbered through GetPeriodNumber.
        /// </summary>
        private static void MapLineScores(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            List<LineGame> lineScores = new List<LineGame>();

            if (team.LineScore == null)
            {
                team.LineScore = new LineScore();
            }

            foreach (PeriodBoxScore periodStatistics in messageTeam.Sets)
            {
                // Points is the set's point total cast to int.
                lineScores.Add(new LineGame
                {
                    Game = GetPeriodNumber(periodStatistics, numberOfRegulationPeriods),
                    Points = (int) periodStatistics.Team.sPoints
                });
            }

            // Line is the points joined with commas; for example sets of 25, 22 and 15 points give
            // "25,22,15".
            team.LineScore.Line = string.Join(",", lineScores.Select(x => x.Points));
            team.LineScore.LineGame = lineScores.ToArray();

        }

        /// <summary>
        /// Copies each team's sets won from a status message into its LineScore.Score. Both arrays
        /// must hold exactly two entries; First throws if a team's number is missing from the
        /// scores.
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

            foreach (Team team in teams)
            {
                int winSet = message.Scores.First(Scores => Scores.TeamNumber == team.TeamNumber).SetWon;
                // The lookup finds the first team with this TeamNumber, which is the loop's own
                // team when numbers are unique.
                LineScore lineScore = teams.FirstOrDefault(t => t.TeamNumber == team.TeamNumber)?.LineScore;

                // A team without a LineScore stops the whole method, so a team later in the array
                // is not updated either.
                if (lineScore == null)
                {
                    return;
                }

                lineScore.Score = winSet;
            }
        }

        /// <summary>
        /// Builds two BreakDown entries, visitor at index 0 and home at index 1. Each team is
        /// credited with its own points, kills, aces and blocks, but its error columns are taken
        /// from the opponent, since opposing errors are the points it received. Feed team number 1
        /// is treated as home and 2 as visitor.
        /// </summary>
        public static void MapBreakDowns(BoxScoreMessage message, Publishing.DataContracts.Game game, int numberOfRegulationPeriods)
        {
            if (message?.Teams == null || message.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams in teams message.");
            }

            if (game.Teams == null || game.Teams.Length != 2)
            {
                throw new InvalidOperationException("Incorrect number of teams.");
            }

            if (game.BreakDowns == null)
            {
                // A two-slot array is created only when missing; an existing array is overwritten
                // in place at indexes 0 and 1.
                game.BreakDowns = new BreakDown[2];
            }

            BoxScoreMessageTeam homeTeam = message.Teams.First(Teams => Teams.TeamNumber == 1);
            BoxScoreMessageTeam visitingTeam = message.Teams.First(Teams => Teams.TeamNumber == 2);

            // Ball handling errors combine the opponent's ball handling and set errors; for
            // example 2 and 1 give 3.
            BreakDown visitorBreakdown = new BreakDown
            {
                TeamIndicator = HomeVisitor.Visitor,
                Points = (int)visitingTeam.Total.Team.sPoints,
                Kills = visitingTeam.Total.Team.sPointsFromAttack,
                Ace = visitingTeam.Total.Team.sPointsFromServe,
                Block = (int)visitingTeam.Total.Team.sPointsFromBlock,
                AttackErrors = homeTeam.Total.Team.sAttackError,
                ServiceErrors = homeTeam.Total.Team.sServeError,
                BallHandlingErrors = homeTeam.Total.Team.sBallHandlingError + homeTeam.Total.Team.sSetError
            };

            // These per-set rows come from the visiting team's sets and are attached to
            // visitorBreakdown below.
            List<BreakDownByGame> homeBreakdownByGames = new List<BreakDownByGame>();
            // Each row pairs the visitor's set with the home set whose GameSet equals the period
            // number computed for it; First throws when no home set matches, and that exception is
            // not caught here.
            foreach (PeriodBoxScore messageTeamPeriod in visitingTeam.Sets)
            {
                homeBreakdownByGames.Add(new BreakDownByGame
                {
                    Game = GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods),
                    Points = (int)messageTeamPeriod.Team.sPoints,
                    Kills = messageTeamPeriod.Team.sPointsFromAttack,
                    Ace = messageTeamPeriod.Team.sPointsFromServe,
                    Block = (int)messageTeamPeriod.Team.sPointsFromBlock,
                    AttackErrors = homeTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sAttackError,
                    ServiceErrors = homeTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sServeError,
                    BallHandlingErrors = homeTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sBallHandlingError + homeTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sSetError
                });
            }
            // Assigned only after all sets have been processed, so a throw part way through leaves
            // the game's breakdowns unchanged.
            visitorBreakdown.BreakDownByGame = homeBreakdownByGames.ToArray();

            // Mirror of the visitor breakdown: home's own scoring columns with the visitor's
            // errors.
            BreakDown homeBreakdown = new BreakDown
            {
                TeamIndicator = HomeVisitor.Home,
                Points = (int)homeTeam.Total.Team.sPoints,
                Kills = homeTeam.Total.Team.sPointsFromAttack,
                Ace = homeTeam.Total.Team.sPointsFromServe,
                Block = (int)homeTeam.Total.Team.sPointsFromBlock,
                AttackErrors = visitingTeam.Total.Team.sAttackError,
                ServiceErrors = visitingTeam.Total.Team.sServeError,
                BallHandlingErrors = visitingTeam.Total.Team.sBallHandlingError + visitingTeam.Total.Team.sSetError
            };

            // These rows come from the home team's sets and are attached to homeBreakdown.
            var visitorBreakdownByGames = new List<BreakDownByGame>();
            foreach (PeriodBoxScore messageTeamPeriod in homeTeam.Sets)
            {
                visitorBreakdownByGames.Add(new BreakDownByGame
                {
                    Game = GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods),
                    Points = (int)messageTeamPeriod.Team.sPoints,
                    Kills = messageTeamPeriod.Team.sPointsFromAttack,
                    Ace = messageTeamPeriod.Team.sPointsFromServe,
                    Block = (int)messageTeamPeriod.Team.sPointsFromBlock,
                    AttackErrors = visitingTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sAttackError,
                    ServiceErrors = visitingTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sServeError,
                    BallHandlingErrors = visitingTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sBallHandlingError + visitingTeam.Sets.First(Sets => Sets.GameSet == GetPeriodNumber(messageTeamPeriod, numberOfRegulationPeriods)).Team.sSetError
                });
            }

            // Both breakdowns are stored only at the end, so game.BreakDowns changes only when
            // both sides have been built.
            homeBreakdown.BreakDownByGame = visitorBreakdownByGames.ToArray();

            // Index 0 is visitor and index 1 is home, the same visitor-first order MapTeams uses.
            game.BreakDowns[0] = visitorBreakdown;
            game.BreakDowns[1] = homeBreakdown;
        }

        /// <summary>
        /// Rebuilds the per-set attack table: kills, errors and attempts per set, plus hitting
        /// percentage with three decimals and no leading zero, for example 0.2857 becomes ".286".
        /// </summary>
        private static void MapTeamTotalAttacksByGame(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {
            List<AttackGame> attacksByGames = new List<AttackGame>();
            if (team.AttackbByGame == null)
            {
                team.AttackbByGame = new AttackByGame();
            }
            foreach (PeriodBoxScore periodStatistics in messageTeam.Sets)
            {
                // Errors are cast to int, and the game number goes through GetPeriodNumber so a
                // golden set follows the regulation sets.
                attacksByGames.Add(new AttackGame
                {
                    Game = GetPeriodNumber(periodStatistics, numberOfRegulationPeriods),
                    Kills = periodStatistics.Team.sPointsFromAttack,
                    Errors = (int)periodStatistics.Team.sAttackErrorTotal,
                    TotalAttack = periodStatistics.Team.sAttacks,
                    HittingPercentage = DecimalToStatCrewFormat(periodStatistics.Team.sAttackPercentage, 3, true)
                });
            }
            team.AttackbByGame.AttackGame = attacksByGames.ToArray();
        }

        /// <summary>
        /// Replaces the team totals, then maps each box-score player onto the roster player with
        /// the same Pno, skipping players who are not found. Finally it fills the surrogate team
        /// player with the team-level reception errors.
        /// </summary>
        private static void MapTeamTotalStatistics(BoxScoreMessageTeam messageTeam, Team team, int numberOfRegulationPeriods)
        {            
            BoxScoreMessageTeamStats teamTotal = messageTeam.Total.Team;
            if (team.Totals == null)
            {
                team.Totals = new Totals();
            }

            // The Totals created just above is replaced by the result; if building the totals
            // throws, team.Totals becomes null.
            team.Totals = MapTeamTotalStatistics(teamTotal);

            foreach (var boxscoreMessageTeamStats in messageTeam.Total.Players)
            {
                Player player = team.GetPlayer(boxscoreMessageTeamStats.Pno);
                if (player != null)
                {
                    MapTeamPlayerTotalStats(ref player, boxscoreMessageTeamStats);
                }
            }

            Player player_Team = team.GetSurrogateTeamPlayer();
            // Only sReceiveError is assigned, so the surrogate's other stat groups come from the
            // defaults of a new BoxScoreMessagePlayerStats.
            BoxScoreMessagePlayerStats player_TeamStats = new BoxScoreMessagePlayerStats();
            player_TeamStats.sReceiveError = teamTotal.sReceptionErrorforTeam;

            MapTeamPlayerTotalStats(ref player_Team, player_TeamStats);
        }

        /// <summary>
        /// Replaces all six stat groups on the player with strings built from the box-score values.
        /// Counts use ToString with the current culture; percentages use three decimals with the
        /// leading zero dropped, and points use one decimal with the zero kept. The player is
        /// passed by ref but is never reassigned.
        /// </summary>
        private static void MapTeamPlayerTotalStats(ref Player TeamPlayer, BoxScoreMessagePlayerStats playerStats)
        {
            TeamPlayer.PlayerAttacks = new Attack
            {
                Kills = playerStats.sPointsFromAttack.ToString(),
                Errors = playerStats.sAttackErrorTotal.ToString(),
                TotalAttempts = playerStats.sAttacks.ToString(),
                AttackPercentage = DecimalToStatCrewFormat(playerStats.sAttackEfficiency, 3, true)
            };

            TeamPlayer.PlayerSets = new Set
            {
                Assists = playerStats.sSetAssist.ToString(),
                Errors = playerStats.sSetError.ToString(),
                TotalAttempts = playerStats.sSets.ToString(),
                AssistPercentage = DecimalToStatCrewFormat(playerStats.sSetPercentage, 3, true)
            };

            TeamPlayer.PlayerServes = new Serve
            {
                Aces = playerStats.sPointsFromServe.ToString(),
                Errors = playerStats.sServeError.ToString(),
                TotalAttempts = playerStats.sServes.ToString(),
                ServicePercentage = DecimalToStatCrewFormat(playerStats.sServePercentage, 3, true)
            };

            TeamPlayer.PlayerDigs = new Defense
            {
                Digs = playerStats.sDigs.ToString(),
                Errors = playerStats.sReceiveError.ToString(),
                TotalAttempts = playerStats.sReceives.ToString(),
                ReceptionPercentage = DecimalToStatCrewFormat(playerStats.sReceivePercentage, 3, true)
            };

            // For a player, TotalBlocks is solo plus assists; for example 2 solo and 3 assisted
            // blocks give "5", unlike the team total, which halves assists.
            TeamPlayer.PlayerBlocks = new Block
            {
                BlockSolo = playerStats.sBlockSolo.ToString(),
                BlockAssists = playerStats.sBlockAssist.ToString(),
                BlockErrors = playerStats.sBlockError.ToString(),
                TotalBlocks = (playerStats.sBlockSolo + playerStats.sBlockAssist).ToString(),
            };

            // Points has one decimal; for example 12.5 gives "12.5" and 12 gives "12.0".
            TeamPlayer.PlayerMisc = new Misc
            {
                BallHandlingErrors = playerStats.sBallHandlingError.ToString(),
                Points = DecimalToStatCrewFormat(playerStats.sPoints, 1, false)
            };
        }

        /// <summary>
        /// Builds the team Totals from the team stats. TotalBlocks counts half a block per assist,
        /// so 2 solo and 3 assisted blocks give 2 + 1.5 = 3.5, shown as "3.5". Points are
        /// recomputed as block plus attack plus serve points rather than read from a points field.
        /// </summary>
        private static Totals MapTeamTotalStatistics(BoxScoreMessageTeamStats teamTotal)
        {
            try
            {
                // Any exception while reading stats or formatting is caught, and the method falls
                // through to return null.
                return new Totals
                {
                    TotalAttacks = new Attack
                    {
                        Kills = teamTotal.sPointsFromAttack.ToString(),
                        Errors = teamTotal.sAttackErrorTotal.ToString(),
                        TotalAttempts = teamTotal.sAttacks.ToString(),
                        AttackPercentage = DecimalToStatCrewFormat(teamTotal.sAttackEfficiency, 3, true)
                    },
                    TotalSets = new Set
                    {
                        Assists = teamTotal.sSetAssist.ToString(),
                        Errors = teamTotal.sSetError.ToString(),
                        TotalAttempts = teamTotal.sSets.ToString(),
                        AssistPercentage = DecimalToStatCrewFormat(teamTotal.sSetPercentage, 3, true)
                    },
                    TotalServes = new Serve
                    {
                        Aces = teamTotal.sPointsFromServe.ToString(),
                        Errors = teamTotal.sServeError.ToString(),
                        TotalAttempts = teamTotal.sServes.ToString(),
                        ServicePercentage = DecimalToStatCrewFormat(teamTotal.sServePercentage, 3, true)
                    },
                    TotalDigs = new Defense
                    {
                        Digs = teamTotal.sDigs.ToString(),
                        Errors = teamTotal.sReceiveError.ToString(),
                        TotalAttempts = teamTotal.sReceives.ToString(),
                        ReceptionPercentage = DecimalToStatCrewFormat(teamTotal.sReceivePercentage, 3, true)
                    },
                    TotalBlocks = new Block
                    {
                        BlockSolo = teamTotal.sBlockSolo.ToString(),
                        BlockAssists = teamTotal.sBlockAssist.ToString(),
                        BlockErrors = teamTotal.sBlockError.ToString(),
                        TotalBlocks = DecimalToStatCrewFormat((decimal)teamTotal.sBlockSolo + (decimal)teamTotal.sBlockAssist / 2, 1, false),
                    },
                    TotalMisc = new Misc
                    {
                        BallHandlingErrors = teamTotal.sBallHandlingError.ToString(),
                        Points = DecimalToStatCrewFormat(teamTotal.sPointsFromBlock + teamTotal.sPointsFromAttack + teamTotal.sPointsFromServe, 1, false)
                    }
                };
            }
            catch (Exception)
            {
            }

            // Reached only when the initializer threw; the caller stores this null as the team's
            // Totals.
            return null;
        }

        /// <summary>
        /// Converts a bool into the publishing TrueFalse enum.
        /// </summary>
        private static TrueFalse MapTrueFalse(bool value)
        {
            return value ? TrueFalse.True : TrueFalse.False;
        }

        /// <summary>
        /// Converts a bool into the publishing YesNo enum; MapStatus and MapVenue use it for the
        /// complete, neutral and league flags.
        /// </summary>
        private static YesNo MapYesNo(bool value)
        {
            return value ? YesNo.Yes : YesNo.No;
        }

        /// <summary>
        /// Converts a bool into the publishing ZeroOne enum.
        /// </summary>
        private static ZeroOne MapZeroOne(bool value)
        {
            return value ? ZeroOne.One : ZeroOne.Zero;
        }

        /// <summary>
        /// Formats a timestamp as abbreviated month name, day without leading zero, comma and
        /// four-digit year, always in en-US.
        /// </summary>
        public static string MapGenerated(DateTime dateTime)
        {
            return dateTime.ToString("MMM d, yyyy", CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// Rebuilds the game's plays from the play-by-play message. Actions are sorted by their
        /// TimeActual string and turned into Play objects, with a shared counter passed by ref.
        /// Actions that yield null are dropped, and the rest are grouped by raw set number. Each
        /// set gets starter lines prepended, then every play is renumbered across sets.
        /// game.Plays.GameSet must be non-null.
        /// </summary>
        public static void MapPlays(PlayByPlayMessage message, Publishing.DataContracts.Game game, int homeTeamNumber, int currentPeriod, SetupMessageSettings periodsSetup)
        {
            // This sort compares the time strings, not parsed times; the back-lookups in MapPlay
            // rely on list order and on parsed times together, so the feed's time format has to
            // sort correctly as text.
            List<PlayByPlayAction> orderedActions = message.Actions.OrderBy(x => x.TimeActual).ToList();

            // Incremented inside MapPlay each time an action reaches a numbered case, including
            // ones that then fail and return null, so these numbers can have gaps; they are
            // replaced by the renumbering at the end.
            int currentPlayNumber = 0;

            // Each MapPlay call is given its own copy of the full ordered list to search for the
            // actions that preceded it.
            var actionsPerSetGroups = (from action in orderedActions
                                       select MapPlay(action, game, homeTeamNumber, orderedActions.ToList(), ref currentPlayNumber)
                                           into play
                                       where play != null
                                       select play).ToList().GroupBy(x => x.GameSet);

            // Existing sets are kept; a set that receives new plays has its play array replaced,
            // and a set missing from this message keeps its old plays.
            List<GameSet> gameSets = game.Plays.GameSet.ToList();

            foreach (IGrouping<int, Play> playsGroup in actionsPerSetGroups)
            {
                // The group key is the feed's raw GameSet, without the golden-set offset
                // GetPeriodNumber would add.
                int GameNumber = playsGroup.Key;
                GameSet gameSet = gameSets.FirstOrDefault(x => x.GameNumber == GameNumber);

                if (gameSet == null)
                {
                    gameSet = new GameSet
                    {
                        GameNumber = GameNumber
                    };
                    gameSets.Add(gameSet);
                }

                // MapStarters returns null if anything fails; the set's plays are then kept
                // without starter lines.
                Play[] playsForGame = MapStarters(playsGroup.Where(x => x.GameSet == GameNumber).ToList(), game, GameNumber)
                                      ?? playsGroup.OrderBy(x => x.Number).ToArray();

                // The set's plays are replaced rather than appended, so plays mapped from earlier
                // messages for this set are discarded.
                gameSet.Play = playsForGame;

            }

            //Fix Play Numbers.
            int i = 0;
            // Numbers every play from 1 across all sets in list order, starter lines included.
            // Example: set 1 with two starter lines and three plays gets 1 to 5, and set 2 starts
            // at 6. Sets appended for new set numbers come after existing ones, whatever their
            // number.
            foreach (GameSet gameset in gameSets)
                foreach (Play play in gameset.Play)
                {
                    i++;
                    play.Number = i;
                }

            // Written back as an array, so the newly added GameSet entries become part of the
            // game.
            game.Plays.GameSet = gameSets.ToArray();
        }

        /// <summary>
        /// Prepends two lines to a set's plays listing each team's starters, then any liberos, in
        /// the form "&lt;TeamId&gt; starters: family, first; ... libero family, first." Team number
        /// 1 is built first and team number 2 second. Any exception, such as a missing set entry or
        /// a name without a comma, makes the method return null.
        /// </summary>
        private static Publishing.DataContracts.Play[] MapStarters(List<Publishing.DataContracts.Play> plays, Publishing.DataContracts.Game game, int gameNumber)
        {
            try
            {
                //Home Team
                string StartersText = string.Empty;
                Team HomeTeam = GetGameTeamByTeamNumber(1, game);
                StartersText += HomeTeam.TeamId + " starters:";
                // Roster order is the same length-then-value shirt number order, so starters are
                // listed by shirt number.
                List<Player> HomeTeamPlayesr = HomeTeam.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList();

                //Starters
                foreach (Player player in HomeTeamPlayesr)
                {
                    // Players without set information, such as the "TM" surrogate, are skipped.
                    if (player.SetInformation != null)
                    {
                        // SetInformation is indexed by set number minus one, so set 3 reads index
                        // 2; a player whose list is shorter throws and makes the whole method
                        // return null.
                        if (!player.SetInformation[gameNumber - 1].Libero && player.SetInformation[gameNumber - 1].Starter)
                        {
                            // The stored "family, first" name is split on the comma and rejoined
                            // with a single comma and space; a name with no comma throws here.
                            StartersText += " " + player.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player.Name.Split(new Char[] { ',' })[1].Trim() + ";";
                        }
                    }
                }

                //Liberos 
                foreach (Player player in HomeTeamPlayesr)
                {
                    if (player.SetInformation != null)
                    {
                        // Liberos are listed after the starters, each prefixed with "libero".
                        if (player.SetInformation[gameNumber - 1].Libero)
                        {
                            StartersText += " libero";
                            StartersText += " " + player.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player.Name.Split(new Char[] { ',' })[1].Trim() + ";";
                        }
                    }
                }

                // Removes the final character, which is the last ";" after a name or the ":" when
                // nobody was listed; for example "X starters:" with no players becomes "X
                // starters.".
                StartersText = StartersText.Remove(StartersText.Length - 1, 1);
                StartersText += ".";

                Publishing.DataContracts.Play HomeTeamStartersPlay = new Publishing.DataContracts.Play
                {
                    GameSet = gameNumber,
                    Text = StartersText
                };

                // Inserted at the front; the sort below decides its final place.
                plays.Insert(0, HomeTeamStartersPlay);


                //Away Team
                StartersText = string.Empty;
                // The away line uses the same rules as the home line, for team number 2.
                Team AwayTeam = GetGameTeamByTeamNumber(2, game);
                StartersText += AwayTeam.TeamId + " starters:";
                List<Player> AwayTeamPlayers = AwayTeam.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList();

                //Starters
                foreach (Player player in AwayTeamPlayers)
                {
                    if (player.SetInformation != null)
                    {
                        if (!player.SetInformation[gameNumber - 1].Libero && player.SetInformation[gameNumber - 1].Starter)
                        {
                            StartersText += " " + player.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player.Name.Split(new Char[] { ',' })[1].Trim() + ";";
                        }

                    }
                }

                //Liberos 
                foreach (Player player in AwayTeamPlayers)
                {
                    if (player.SetInformation != null)
                    {
                        if (player.SetInformation[gameNumber - 1].Libero)
                        {
                            StartersText += " libero";
                            StartersText += " " + player.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player.Name.Split(new Char[] { ',' })[1].Trim() + ";";
                        }
                    }
                }

                StartersText = StartersText.Remove(StartersText.Length - 1, 1);
                StartersText += ".";

                Publishing.DataContracts.Play AwayTeamStartersPlay = new Publishing.DataContracts.Play
                {
                    GameSet = gameNumber,
                    Text = StartersText
                };

                // Inserted at index 0 after the home line, so it now comes first.
                plays.Insert(0, AwayTeamStartersPlay);

                // The starter lines keep the default Number, so they sort ahead of the numbered
                // plays; OrderBy is stable, so the away line, inserted last at index 0, stays
                // before the home line.
                return plays.OrderBy(x => x.Number).ToArray();
            }
            catch(Exception)
            {
                //Something went wrong.
            }

            // Null tells MapPlays to keep the set's plays ordered by number without starter lines.
            return null;
        }

        /// <summary>
        /// Turns one feed action into a Play, or into null when it is not a kind that is published.
        /// Only POINT, TIMEOUT and SUBSTITUTION actions are considered. The text names the players
        /// involved by searching earlier actions in the same set, meaning those at or before this
        /// action's parsed time, excluding this action itself, in list order. Any exception, such
        /// as a missing earlier action, a null Pno or a name without a comma, is caught and gives
        /// null.
        /// </summary>
        private static Publishing.DataContracts.Play MapPlay(PlayByPlayAction action, Publishing.DataContracts.Game game, int homeTeamNumber, List<PlayByPlayAction> gameActions, ref int currentPlayNumber)
        {
            try
            {
                Publishing.DataContracts.Play play = null;
                // The success flag is passed along, but the result depends only on the action
                // type; every other type returns null before the counter moves.
                ActionType? actionType = MapActionType(action.ActionType, action.Success == 1);
                if (!actionType.HasValue)
                {
                    return null;
                }

                // Any subtype outside Ace, Error, Block, Attack and Sanction maps to null.
                ActionSubType? actionSubtype = MapActionSubtype(action);

                string text = string.Empty;

                    switch (actionType.Value)
                {
                    case ActionType.POINT:
                        // A POINT whose subtype did not map is dropped without consuming a play
                        // number.
                        if (!actionSubtype.HasValue)
                        {
                            return null;
                        }

                        switch (actionSubtype.Value)
                        {
                            case ActionSubType.Ace:
                                {
                                    // The counter moves before any lookup, so if a lookup below
                                    // throws, the number is still used up.
                                    currentPlayNumber++;

                                    //To Find the reception error
                                    PlayByPlayAction PreviousAction = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                            x.ActionNumber != action.ActionNumber
                                                                                        ) //Not the current action
                                                                                .Last
                                        (
                                            x => //Last should be the reception error
                                                x.ActionType == ActionType.RECEPTION && x.SubType == ActionSubType.Error
                                        );

                                    // The scoring team comes from the point action itself, and its
                                    // player from the action's Pno.
                                    Team PointByTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);

                                    Player ReceiverPlayer = PointByTeam.GetPlayer(action.Pno.Value);
                                    // The bracketed name is the point action's player, formatted
                                    // "family, first".
                                    text += "[" + ReceiverPlayer.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + ReceiverPlayer.Name.Split(new Char[] { ',' })[1].Trim() + "]";


                                    // The name in parentheses is the player of the earlier
                                    // reception error, looked up on that action's own team.
                                    Team ServerTeam = GetGameTeamByTeamNumber(PreviousAction.TeamNumber, game);
                                    Player ServerPlayer = ServerTeam.GetPlayer(PreviousAction.Pno.Value);
                                    text += " Service ace ";
                                    // The surrogate's name "TEAM" has no comma, so it is printed
                                    // whole instead of being split.
                                    if (ServerPlayer.Name != "TEAM")
                                    {
                                        text += "(" + ServerPlayer.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + ServerPlayer.Name.Split(new Char[] { ',' })[1].Trim() + ")";
                                    }
                                    else
                                        text += "(" + ServerPlayer.Name + ")";


                                    // The serving team and the point both go to the scoring team;
                                    // the two score columns come from the action's Score1 and
                                    // Score2, ordered by GetActionTeamScoreByHomeVisitor.
                                    play = new Publishing.DataContracts.Play
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = PointByTeam.TeamId,
                                        Point = PointByTeam.TeamId,
                                        VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                        HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                        Text = text
                                    };
                                }
                                break;
                            // A point won on an opponent's error; the action immediately before it
                            // in the set decides the wording.
                            case ActionSubType.Error:
                                {
                                    currentPlayNumber++;

                                    //To Find Common Trigger
                                    //Should be ATTACK / SERVE / SET    Error
                                    PlayByPlayAction previousAction = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                            x.ActionNumber != action.ActionNumber
                                                                                        ) //Not the current action
                                                                                .Last();
                                    // Only serve, attack, set and ball-handling errors are
                                    // described; any other preceding action type returns null
                                    // after the number has been consumed.
                                    switch (previousAction.ActionType)
                                    {
                                        case ActionType.SERVE:
                                            // For a service error, the serving team is the team of
                                            // the preceding serve action.
                                            Team PointTeam_Serve = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);

                                            Player previousActionPlayer_Serve = PointTeam_Serve.GetPlayer(previousAction.Pno.Value);
                                            text += "[" + previousActionPlayer_Serve.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + previousActionPlayer_Serve.Name.Split(new Char[] { ',' })[1].Trim() + "]";
                                            // Gives "[family, first] Service error." with the
                                            // server in brackets.
                                            text += " Service error.";

                                            // The point goes to the team named on the point action
                                            // itself.
                                            Team problemTeam_Serve = GetGameTeamByTeamNumber(action.TeamNumber, game);
                                            play = new Publishing.DataContracts.Play
                                            {
                                                GameSet = action.GameSet,
                                                Number = currentPlayNumber,
                                                ServeTeam = PointTeam_Serve.TeamId,
                                                Point = problemTeam_Serve.TeamId,
                                                VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                                HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                                Text = text
                                            };
                                            break;
                                        case ActionType.ATTACK:
                                            // The bracketed name and ServeTeam come from the most
                                            // recent serve earlier in the set, not from the
                                            // attack.
                                            PlayByPlayAction lastServeCom = gameActions.Where(x =>
                                                                                                  x.GameSet == action.GameSet && //The same Set
                                                                                                  DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                                  x.ActionNumber != action.ActionNumber
                                                                                              ) //Not the current action
                                                                                       .Last(x => x.ActionType == ActionType.SERVE);
                                            Team PointTeam_Attack = GetGameTeamByTeamNumber(lastServeCom.TeamNumber, game);
                                            Player lastServePlayer_Attack = PointTeam_Attack.GetPlayer(lastServeCom.Pno.Value);

                                            Team previousAttackTeam_Attack = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);
                                            Player previousActionPlayer_Attack = previousAttackTeam_Attack.GetPlayer(previousAction.Pno.Value);

                                            // Looks at the action just before the attack; the
                                            // setter is credited only when that action is a SET.
                                            PlayByPlayAction previousSetCom = gameActions.Where(x => //Last should be the set before the attack
                                                                                                          x.GameSet == action.GameSet && //The same Set
                                                                                                          DateTime.Parse(x.TimeActual) <= DateTime.Parse(previousAction.TimeActual) && //LE than attack time
                                                                                                          x.ActionNumber != previousAction.ActionNumber
                                                                                                    ) //Not the attack
                                                                                                         .Last();
                                            Player previousActionPlayer_Set = null;
                                            if (previousSetCom.ActionType == ActionType.SET)
                                            {
                                                Team previousSetTeam_Attack = GetGameTeamByTeamNumber(previousSetCom.TeamNumber, game);
                                                previousActionPlayer_Set = previousSetTeam_Attack.GetPlayer(previousSetCom.Pno.Value);
                                            }

                                            //Attack error by player's attack set by player
                                            text = "[" + lastServePlayer_Attack.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + lastServePlayer_Attack.Name.Split(new Char[] { ',' })[1].Trim() + "]";
                                            // Text becomes "[server] Attack error by attacker
                                            // (from setter).", with each part after the server
                                            // present only when its player was found.
                                            if (previousActionPlayer_Attack != null)
                                            {
                                                text += " Attack error by " + previousActionPlayer_Attack.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + previousActionPlayer_Attack.Name.Split(new Char[] { ',' })[1].Trim();
                                            }
                                            if (previousActionPlayer_Set != null)
                                            {
                                                text += " (from " + previousActionPlayer_Set.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + previousActionPlayer_Set.Name.Split(new Char[] { ',' })[1].Trim() + ")";
                                            }
                                            text += ".";

                                            Team problemTeam_Attack = GetGameTeamByTeamNumber(action.TeamNumber, game);

                                            play = new Publishing.DataContracts.Play
                                            {
                                                GameSet = action.GameSet,
                                                Number = currentPlayNumber,
                                                ServeTeam = PointTeam_Attack.TeamId,
                                                Point = problemTeam_Attack.TeamId,
                                                VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                                HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                                Text = text
                                            };
                                            break;
                                        case ActionType.SET:
                                            // Same serve lookup as the attack case; the text names
                                            // the server in brackets and the player of the
                                            // preceding set action.
                                            PlayByPlayAction lastServeCom_SET = gameActions.Where(x =>
                                                                                                      x.GameSet == action.GameSet && //The same Set
                                                                                                      DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                                      x.ActionNumber != action.ActionNumber
                                                                                                  ) //Not the current action
                                                                                           .Last(x => x.ActionType == ActionType.SERVE);
                                            Team PointTeam_SET = GetGameTeamByTeamNumber(lastServeCom_SET.TeamNumber, game);
                                            Player lastServePlayer_SET = PointTeam_SET.GetPlayer(lastServeCom_SET.Pno.Value);

                                            Team previousSetTeam_SET = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);
                                            Player previousActionPlayer_SET = previousSetTeam_SET.GetPlayer(previousAction.Pno.Value);


                                            //Bad set by player
                                            text = "[" + lastServePlayer_SET.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + lastServePlayer_SET.Name.Split(new Char[] { ',' })[1].Trim() + "]";
                                            // Gives "[server] Bad set by family, first." when the
                                            // setter is found, and "[server]." otherwise.
                                            if (previousActionPlayer_SET != null)
                                            {
                                                text += " Bad set by " + previousActionPlayer_SET.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + previousActionPlayer_SET.Name.Split(new Char[] { ',' })[1].Trim();
                                            }
                                            text += ".";

                                            Team problemTeam_SET = GetGameTeamByTeamNumber(action.TeamNumber, game);

                                            play = new Publishing.DataContracts.Play
                                            {
                                                GameSet = action.GameSet,
                                                Number = currentPlayNumber,
                                                ServeTeam = PointTeam_SET.TeamId,
                                                Point = problemTeam_SET.TeamId,
                                                VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                                HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                                Text = text
                                            };
                                            break;
                                        case ActionType.BALLHANDLINGERROR:
                                            // Same serve lookup again; the preceding action's
                                            // player is named as committing the ball-handling
                                            // error.
                                            PlayByPlayAction lastServeCom_BallHandlingError = gameActions.Where(x =>
                                                                                                                    x.GameSet == action.GameSet && //The same Set
                                                                                                                    DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                                                    x.ActionNumber != action.ActionNumber
                                                                                                                ) //Not the current action
                                                                                                         .Last(x => x.ActionType == ActionType.SERVE);
                                            Team PointTeam_BallHandlingError = GetGameTeamByTeamNumber(lastServeCom_BallHandlingError.TeamNumber, game);
                                            Player lastServePlayer_BallHandlingError = PointTeam_BallHandlingError.GetPlayer(lastServeCom_BallHandlingError.Pno.Value);

                                            Team previousSetTeam_BallHandlingError = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);
                                            Player previousActionPlayer_BallHandlingError = previousSetTeam_BallHandlingError.GetPlayer(previousAction.Pno.Value);


                                            //Ball handling error by player
                                            text = "[" + lastServePlayer_BallHandlingError.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + lastServePlayer_BallHandlingError.Name.Split(new Char[] { ',' })[1].Trim() + "]";
                                            // Gives "[server] Ball Handling Error by family,
                                            // first.", with the player part dropped when not
                                            // found.
                                            if (previousActionPlayer_BallHandlingError != null)
                                            {
                                                text += " Ball Handling Error by " + previousActionPlayer_BallHandlingError.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + previousActionPlayer_BallHandlingError.Name.Split(new Char[] { ',' })[1].Trim();
                                            }

                                            text += ".";

                                            Team problemTeam_BallHandlingError = GetGameTeamByTeamNumber(action.TeamNumber, game);

                                            play = new Publishing.DataContracts.Play
                                            {
                                                GameSet = action.GameSet,
                                                Number = currentPlayNumber,
                                                ServeTeam = PointTeam_BallHandlingError.TeamId,
                                                Point = problemTeam_BallHandlingError.TeamId,
                                                VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                                HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                                Text = text
                                            };
                                            break;
                                        default:
                                            return null;
                                    }
                                }
                                break;
                            // A point won by a block. The action just before the point is taken as
                            // the block, and its qualifier decides whether it is solo, two-player
                            // or three-player.
                            case ActionSubType.Block:
                                {
                                    currentPlayNumber++;

                                    string Text_Block = string.Empty;

                                    //To Find the block
                                    IEnumerable<PlayByPlayAction> precedingActions_Block = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                                            x.ActionNumber != action.ActionNumber
                                                                                        ); //Not the current action
                                    // Throws when the set has no earlier action, and the play is
                                    // then dropped.
                                    PlayByPlayAction previousAction = precedingActions_Block.Last();

                                    // All blockers, including assistants found on earlier actions,
                                    // are looked up on this one team, which also receives the
                                    // point.
                                    Team Team_Block = GetGameTeamByTeamNumber(previousAction.TeamNumber, game);
                                    Player soloPlayer_Block = null;
                                    Player assistSecondPlayer_Block = null;
                                    Player assistThirdPlayer_Block = null;

                                    // With none of the three block qualifiers, soloPlayer_Block
                                    // stays null and the text building below throws, so the action
                                    // yields no play.
                                    if (previousAction.Qualifiers.Contains(ActionQualifier.BlockSolo))
                                    {
                                        soloPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);
                                    }
                                    else if (previousAction.Qualifiers.Contains(ActionQualifier.BlockAssist2))
                                    {
                                        // For a two-player block, this action's player is named
                                        // first and the player of the action just before it
                                        // second.
                                        soloPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);
                                        // Narrowing the search to actions before the earlier
                                        // blocker also means the attack and serve lookups below
                                        // start from there.
                                        precedingActions_Block = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(previousAction.TimeActual) && //LE than previous block time
                                                                                            x.ActionNumber != previousAction.ActionNumber
                                                                                        ); //Not the previous block
                                        previousAction = precedingActions_Block.Last();
                                        assistSecondPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);

                                    }
                                    else if (previousAction.Qualifiers.Contains(ActionQualifier.BlockAssist3))
                                    {
                                        // For a three-player block, the search steps back twice
                                        // more and names a player at each step, in reverse time
                                        // order.
                                        soloPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);
                                        precedingActions_Block = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(previousAction.TimeActual) && //LE than previous block time
                                                                                            x.ActionNumber != previousAction.ActionNumber
                                                                                        ); //Not the previous block
                                        previousAction = precedingActions_Block.Last();
                                        assistSecondPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);
                                        precedingActions_Block = gameActions.Where(x =>
                                                                                            x.GameSet == action.GameSet && //The same Set
                                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(previousAction.TimeActual) && //LE than previous block time
                                                                                            x.ActionNumber != previousAction.ActionNumber
                                                                                        ); //Not the previous block
                                        previousAction = precedingActions_Block.Last();
                                        assistThirdPlayer_Block = Team_Block.GetPlayer(previousAction.Pno.Value);

                                    }

                                    // The blocked attack is the most recent ATTACK tagged Blocked
                                    // before the earliest blocker found.
                                    PlayByPlayAction previousAttackAction_Block = precedingActions_Block
                                                                                            .Last
                                                                                            (
                                                                                                x => //Last should be the blocked attack
                                                                                                    x.ActionType == ActionType.ATTACK && x.Qualifiers.Contains(ActionQualifier.Blocked)
                                                                                            );

                                    Team problemTeam_Block = GetGameTeamByTeamNumber(previousAttackAction_Block.TeamNumber, game);
                                    Player problemPlayer_Block = problemTeam_Block.GetPlayer(previousAttackAction_Block.Pno.Value);

                                    // The server shown in brackets and the ServeTeam come from the
                                    // most recent serve before the earliest blocker.
                                    PlayByPlayAction lastServeCom_Block = precedingActions_Block
                                                                                    .Last(x => x.ActionType == ActionType.SERVE);

                                    Team PointTeam_Block = GetGameTeamByTeamNumber(lastServeCom_Block.TeamNumber, game);
                                    Player lastServePlayer_Block = PointTeam_Block.GetPlayer(lastServeCom_Block.Pno.Value);


                                    // Text reads "[server] Attack error by attacker (block by
                                    // first; second; third)." with the assist names present only
                                    // for multi-player blocks.
                                    Text_Block += "[" + lastServePlayer_Block.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + lastServePlayer_Block.Name.Split(new Char[] { ',' })[1].Trim() + "]";
                                    Text_Block += " Attack error by ";
                                    Text_Block += problemPlayer_Block.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + problemPlayer_Block.Name.Split(new Char[] { ',' })[1].Trim();
                                    Text_Block += " (block by ";
                                    Text_Block += soloPlayer_Block.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + soloPlayer_Block.Name.Split(new Char[] { ',' })[1].Trim();
                                    if (assistSecondPlayer_Block != null)
                                    {
                                        Text_Block += "; " + assistSecondPlayer_Block.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + assistSecondPlayer_Block.Name.Split(new Char[] { ',' })[1].Trim();
                                    }

                                    if (assistThirdPlayer_Block != null)
                                    {
                                        Text_Block += "; " + assistThirdPlayer_Block.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + assistThirdPlayer_Block.Name.Split(new Char[] { ',' })[1].Trim();
                                    }
                                    Text_Block += ").";

                                    // The point goes to the blocking team, not to the team named
                                    // on the point action.
                                    play = new Publishing.DataContracts.Play
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = PointTeam_Block.TeamId,
                                        Point = Team_Block.TeamId,
                                        VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                        HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                        Text = Text_Block
                                    };
                                }
                                break;
                            // A point won by an attack kill. If the action just before the point
                            // was a block, the blocker is also named with a block error.
                            case ActionSubType.Attack:
                                {
                                    currentPlayNumber++;

                                    string Text_Attack = string.Empty;

                                    // Preceding actions in the same set, at or before this point's
                                    // time, excluding the point itself.
                                    List<PlayByPlayAction> actionsTodolist = gameActions.Where(x => x.GameSet == action.GameSet && DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && x.ActionNumber != action.ActionNumber).ToList();

                                    PlayByPlayAction lastAttackKiller = actionsTodolist.Last();
                                    Publishing.DataContracts.Player killerAttacker = null;
                                    // Only a BLOCK immediately before the point names the blocker;
                                    // a block further back is ignored.
                                    if (lastAttackKiller.ActionType == ActionType.BLOCK)
                                    {
                                        Team Team_Block_Kill = GetGameTeamByTeamNumber(lastAttackKiller.TeamNumber, game);
                                        killerAttacker = Team_Block_Kill.GetPlayer(lastAttackKiller.Pno.Value);
                                    }

                                    // The attacker is the most recent ATTACK before the point;
                                    // Last throws when there is none.
                                    lastAttackKiller = actionsTodolist.Last(x => x.ActionType == ActionType.ATTACK);

                                    Team Team_Attack_Kill = GetGameTeamByTeamNumber(lastAttackKiller.TeamNumber, game);
                                    Player player_Attack_Kill = Team_Attack_Kill.GetPlayer(lastAttackKiller.Pno.Value);

                                    // The setter is looked for just before the attack, and is
                                    // credited only when the last action found is a SET.
                                    actionsTodolist = gameActions.Where(x => x.GameSet == action.GameSet && DateTime.Parse(x.TimeActual) <= DateTime.Parse(lastAttackKiller.TimeActual) && x.ActionNumber != lastAttackKiller.ActionNumber).ToList();

                                    // The action just before the attack; only a SET there credits
                                    // a setter.
                                    PlayByPlayAction lastSetKill = actionsTodolist.Last();

                                    Publishing.DataContracts.Player killSetter_Attack_Kill = null;
                                    if (lastSetKill.ActionType == ActionType.SET)
                                    {
                                        Team Team_Set_Kill = GetGameTeamByTeamNumber(lastSetKill.TeamNumber, game);
                                        killSetter_Attack_Kill = Team_Set_Kill.GetPlayer(lastSetKill.Pno.Value);
                                    }

                                    // The serve is searched among actions before the attack, since
                                    // the list was narrowed just above.
                                    PlayByPlayAction lastServeCom_Attak = actionsTodolist.Last(x => x.ActionType == ActionType.SERVE);

                                    Team PointTeam_Attack = GetGameTeamByTeamNumber(lastServeCom_Attak.TeamNumber, game);
                                    Player lastServePlayer_Attack = PointTeam_Attack.GetPlayer(lastServeCom_Attak.Pno.Value);

                                    // Unlike the other cases, the bracketed server name joins
                                    // family and first name with a space and no comma.
                                    Text_Attack = "[" + lastServePlayer_Attack.Name.Split(new Char[] { ',' })[0].TrimStart() + " " + lastServePlayer_Attack.Name.Split(new Char[] { ',' })[1].Trim() + "]";

                                    // Gives "[server] Kill by attacker from (setter), Block error
                                    // by blocker", with the setter and blocker parts present only
                                    // when found; this text has no final period.
                                    Text_Attack += " Kill by " + player_Attack_Kill.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player_Attack_Kill.Name.Split(new Char[] { ',' })[1].Trim();
                                    if (killSetter_Attack_Kill != null)
                                    {
                                        Text_Attack += " from (" + killSetter_Attack_Kill.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + killSetter_Attack_Kill.Name.Split(new Char[] { ',' })[1].Trim() + ")";
                                    }

                                    if (killerAttacker != null)
                                        Text_Attack += ", Block error by " + killerAttacker.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + killerAttacker.Name.Split(new Char[] { ',' })[1].Trim();

                                    // The point goes to the attacker's team, and ServeTeam to the
                                    // team of the serve found.
                                    play = new Publishing.DataContracts.Play
                                    {
                                        GameSet = action.GameSet,
                                        Number = currentPlayNumber,
                                        ServeTeam = PointTeam_Attack.TeamId,
                                        Point = Team_Attack_Kill.TeamId,
                                        VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                        HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                        Text = Text_Attack
                                    };
                                }
                                break;
                            // A point awarded by a sanction; the point goes to the team named on
                            // the action, and the text names the other team.
                            case ActionSubType.Sanction:
                                currentPlayNumber++;
                                Team scoreTeam_Sanction = GetGameTeamByTeamNumber(action.TeamNumber, game);

                                Team sanctionTeam = null;
                                // Team number 1 means team 2 was sanctioned; any other number, not
                                // just 2, makes team 1 the sanctioned one.
                                switch (action.TeamNumber)
                                {
                                    case 1:
                                        sanctionTeam = GetGameTeamByTeamNumber(2, game);
                                        break;
                                    default:
                                        sanctionTeam = GetGameTeamByTeamNumber(1, game);
                                        break;
                                }

                                text = "Sanction To " + sanctionTeam.Name;
                                // Sanction plays carry no ServeTeam.
                                play = new Publishing.DataContracts.Play
                                {
                                    GameSet = action.GameSet,
                                    Number = currentPlayNumber,
                                    Point = scoreTeam_Sanction.TeamId,
                                    VisitorScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Visitor),
                                    HomeScore = GetActionTeamScoreByHomeVisitor(action, game, HomeVisitor.Home),
                                    Text = text
                                };
                                break;
                        }

                        break;
                    // Timeouts carry ServeTeam but no score; both a media timeout and a team
                    // timeout consume a play number.
                    case ActionType.TIMEOUT:
                        currentPlayNumber++;

                        // The serving team is taken from the most recent serve earlier in the set,
                        // so a timeout before the set's first serve throws and is dropped.
                        PlayByPlayAction ofTimeoutcom = gameActions.Where(x =>
                                                                            x.GameSet == action.GameSet && //The same Set
                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                            x.ActionNumber != action.ActionNumber
                                                                            ).Last(x => x.ActionType == ActionType.SERVE);

                        Team Team_Timeout = GetGameTeamByTeamNumber(ofTimeoutcom.TeamNumber, game);

                        // A media timeout gets fixed text; any other subtype names the team on the
                        // action by its full name.
                        if (action.SubType == ActionSubType.Media)
                        {
                            text = "Timeout (MEDIA)";
                        }
                        else
                        {
                            Team timeoutTakenTeam = GetGameTeamByTeamNumber(action.TeamNumber, game);
                            text = "Timeout " + timeoutTakenTeam.Name;
                        }
                        play = new Publishing.DataContracts.Play
                        {
                            GameSet = action.GameSet,
                            Number = currentPlayNumber,
                            ServeTeam = Team_Timeout.TeamId,
                            Text = text
                        };
                        break;
                    // Only the Out half of a substitution makes a play and consumes a number; any
                    // other substitution subtype falls through and returns null.
                    case ActionType.SUBSTITUTION:
                        Player player_out = null;
                        Player player_in = null;

                        if (action.SubType == ActionSubType.Out)
                        {
                            currentPlayNumber++;

                            // Both players are looked up on the team named on the substitution
                            // action.
                            Team Team_Timeout_Sub = GetGameTeamByTeamNumber(action.TeamNumber, game);
                            text = Team_Timeout_Sub.TeamId + " subs: ";
                            player_out = Team_Timeout_Sub.GetPlayer(action.Pno.Value);

                            // The incoming player is taken from the action just before this one in
                            // the set, whatever its type.
                            PlayByPlayAction subPlayer_Sub = gameActions.Where(x =>
                                                                            x.GameSet == action.GameSet && //The same Set
                                                                            DateTime.Parse(x.TimeActual) <= DateTime.Parse(action.TimeActual) && //LE than current time
                                                                            x.ActionNumber != action.ActionNumber
                                                                            ).Last();

                            player_in = Team_Timeout_Sub.GetPlayer(subPlayer_Sub.Pno.Value);

                            // The text reads "<TeamId> subs: in; out." with either name left out
                            // when not found, and the outgoing one also left out when it is the
                            // "TEAM" surrogate.
                            if (player_in != null)
                            {
                                text += player_in.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player_in.Name.Split(new Char[] { ',' })[1].Trim();
                            }
                            if (player_out != null)
                            {
                                if (player_out.Name != "TEAM")
                                    text += "; " + player_out.Name.Split(new Char[] { ',' })[0].TrimStart() + ", " + player_out.Name.Split(new Char[] { ',' })[1].Trim();
                            }
                            text += ".";

                            // Substitution plays have no ServeTeam, Point or scores.
                            play = new Publishing.DataContracts.Play
                            {
                                GameSet = action.GameSet,
                                Number = currentPlayNumber,
                                Text = text
                            };
                        }
                        break;
                }
                // Null here means the action matched no case that builds a play.
                return play;
            }
                
            catch (Exception)
            {
                //Something went wrong.
            }
            // Reached only through the catch; MapPlays filters these nulls out.
            return null;
        }

        /// <summary>
        /// Returns the requested side's score for an action as text. If game.Teams[0] has number 1,
        /// team 1 is the visitor, so the visitor gets Score1 and home Score2; otherwise the columns
        /// swap. Example: Teams[0] is team 2, Score1 10 and Score2 8 give home "10" and visitor
        /// "8". This relies on the visitor-first order set by MapTeams.
        /// </summary>
        public static string GetActionTeamScoreByHomeVisitor(PlayByPlayAction pbp_Action, Publishing.DataContracts.Game game, HomeVisitor requestedTeam)
        {
            if (requestedTeam == HomeVisitor.Visitor)
            {
                if (game.Teams[0].TeamNumber == 1)
                {
                    return pbp_Action.Score1.ToString();
                }
                else
                {
                    return pbp_Action.Score2.ToString();
                }
            }
            else
            {
                if (game.Teams[0].TeamNumber == 1)
                {
                    return pbp_Action.Score2.ToString();
                }
                else
                {
                    return pbp_Action.Score1.ToString();
                }
            }
        }

        /// <summary>
        /// A null number gives null; a number with no matching team makes First throw
        /// InvalidOperationException, which MapPlay catches.
        /// </summary>
        public static Team GetGameTeamByTeamNumber(int? TeamNumber, Publishing.DataContracts.Game game)
        {
            if (TeamNumber == null) return null;
            return game.Teams.Where(x => x.TeamNumber == TeamNumber).First();
        }

        /// <summary>
        /// Counts lead changes and ties per set from the scores on POINT actions, then totals them
        /// across sets into game.LeadChanges.
        /// </summary>
        public static void MapLeadChanges(PlayByPlayMessage message, Publishing.DataContracts.Game game)
        {
            int total_Lead_Changes = 0;
            int total_Ties = 0;

            List<LeadChange> EachGameLeadChanges = new List<LeadChange>();

            // POINT actions are ordered by their TimeActual string, the same text ordering
            // MapPlays uses; the query is re-run each time it is enumerated below.
            var finalSetResult = message.Actions
                .Where(x => x.ActionType == ActionType.POINT)
                .OrderBy(x => x.TimeActual);

            // With no POINT actions at all, game.LeadChanges keeps its previous value.
            if (finalSetResult.Count() == 0)
                return;

            // Sets run from 1 up to the highest set seen; a set in between with no POINT actions
            // still gets a row with zero leads and ties.
            int LastSet = finalSetResult.Max(x => x.GameSet);
            for (int CurrentSet = 1; CurrentSet <= LastSet; CurrentSet++)
            {
                int Game = 0;
                int Score1 = 0;
                int Score2 = 0;
                int Leads_Change = 0;
                int Ties_Change = 0;


                Game = CurrentSet;
                var actionsForSet = finalSetResult.Where(x => x.GameSet == CurrentSet);

                string leader = "";
                string prevleader = "";

                foreach (var actionforset in actionsForSet)
                {
                    Score1 = actionforset.Score1;
                    Score2 = actionforset.Score2;

                    // 0-0 is skipped, so the opening score neither counts as a tie nor sets a
                    // leader.
                    if (Score1 + Score2 >= 1)
                    {
                        // Every tied score after the first point counts as a tie, for the set and
                        // for the total.
                        if (Score1 == Score2)
                        {
                            Ties_Change++;
                            total_Ties++;
                        }
                        else
                        {
                            if (Score1 > Score2)
                            {
                                // These labels only mark which score is ahead for the comparison
                                // below; Score1 ahead is labelled "HOME".
                                leader = "HOME";
                            }
                            else
                            {
                                leader = "VISITOR";
                            }
                            // The first lead in a set also counts here, because prevleader starts
                            // empty; a tie in between does not reset the leader.
                            if (leader != prevleader)
                            {
                                Leads_Change++;
                                prevleader = leader;
                            }
                        }
                    }
                }
                // The first lead of the set is removed because it is not a change. Example: scores
                // 1-0, 1-1, 1-2, 2-2, 3-2 give leaders first, second, first, so 3 leader switches
                // become 2 lead changes, and 2 ties are counted.
                if (Leads_Change > 0)
                    Leads_Change--;

                LeadChange leadChangeSet = new LeadChange();
                leadChangeSet.Game = Game;
                leadChangeSet.Leads = Leads_Change;
                leadChangeSet.Ties = Ties_Change;

                EachGameLeadChanges.Add(leadChangeSet);
            }

            // The total number of lead changes is the sum over sets of the already-reduced counts.
            foreach (LeadChange leadChange in EachGameLeadChanges)
                total_Lead_Changes += leadChange.Leads;

            LeadChanges leadChanges = new LeadChanges();
            leadChanges.LeadChange = EachGameLeadChanges.ToArray();
            leadChanges.Ties = total_Ties;
            leadChanges.Leads = total_Lead_Changes;

            // Replaces any previous LeadChanges object as a whole.
            game.LeadChanges = leadChanges;
        }

        /// <summary>
        /// Maps the feed side to the publishing side; any value other than Left or Right gives
        /// Unspecified.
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
        /// Example: with 5 regulation periods, a golden set the feed numbers 1 becomes game 6; any
        /// other set type keeps its feed number unchanged.
        /// </summary>
        public static int GetPeriodNumber(IIdentifiableByGameSet item, int numberOfRegulationPeriods)
        {
            if (item.GameSetType == GameSetType.GoldenSet)
            {
                // Feed numbers golden set one after the last regulation period while stat crew uses only
                // regular regulation period numbers for last regulation period and extra plays for golden set.
                return item.GameSet + numberOfRegulationPeriods;
            }

            return item.GameSet;
        }

        /// <summary>
        /// Passes through only POINT, TIMEOUT and SUBSTITUTION and returns null for every other
        /// type; the success flag does not affect the result.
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
        /// Keeps the five point subtypes that MapPlay knows how to describe and returns null for
        /// all others.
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

        private static string MapGameClock(string feedGameClock)
        {
            // Cuts at the last colon when a second colon follows one past the first character; for
            // example, "00:12:34" gives "00:12".
            int firstIndex = feedGameClock.LastIndexOf(":", StringComparison.InvariantCulture);
            int secondIndex = feedGameClock.IndexOf(":", StringComparison.InvariantCulture);

            // With a single colon, both indexes are equal and the clock is returned unchanged, so
            // "12:34" stays "12:34"; a colon at position 0 also leaves the text as it was.
            if (firstIndex > secondIndex && secondIndex > 0)
            {
                return feedGameClock.Substring(0, firstIndex);
            }

            return feedGameClock;
        }

        /// <summary>
        /// Two-digit minutes and seconds; for example 90 seconds gives "01:30", and whole hours are
        /// not shown.
        /// </summary>
        private static string FormatGameClock(TimeSpan time)
        {
            return time.ToString(@"mm\:ss");
        }

        /// <summary>
        /// For example 20 gives "20:00"; 60 gives "00:00", because the mm pattern shows only the
        /// minutes part of the TimeSpan.
        /// </summary>
        private static string MinutesToGameClock(int minutes)
        {
            return FormatGameClock(TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// The enum member whose underlying value is zero becomes Visitor, and any other value
        /// becomes Home.
        /// </summary>
        private static HomeVisitor Flip(HomeVisitor value)
        {
            return value == 0 ? HomeVisitor.Visitor : HomeVisitor.Home;
        }

        /// <summary>
        /// Formats a stat value: rounds to three decimals (midpoints go to the even digit), then
        /// applies the "N" format with the requested number of decimals in the invariant culture,
        /// which adds group commas for large values. With ReplaceZero, every "0." becomes ".", so
        /// 0.2857 gives ".286" and -0.125 gives "-.125". Without it, 12 with one decimal gives
        /// "12.0".
        /// </summary>
        private static string DecimalToStatCrewFormat(decimal NumberToFormat, int DecimalsAfterZero, bool ReplaceZero = true)
        {
            string formattedNumber = Math.Round(NumberToFormat, 3).ToString("N" + DecimalsAfterZero.ToString(), CultureInfo.InvariantCulture);

            if (ReplaceZero)
                return formattedNumber.Replace("0.", ".");

            return formattedNumber;
        }
        #endregion
    }
}
