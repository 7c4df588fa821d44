/*
 * Holds the aggregated pre-game and in-game details of one fixture and turns them into a
 * GameDetailsModel for report headers. GameDetailsReadModelAggregator writes its properties as
 * events arrive. Clear resets them when the fixture is cleared or rebootstrapped.
 * GetGameDetailsModel projects the current state using the requested name format and time range,
 * and Team groups each side's general info, staff and player roster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;

namespace QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation
{
    public class GameDetailsValue : AggregatedValueBase
    {
        internal GeneralGameInfoDto GeneralGameInfo { get; set; }
        internal OfficialInfoDto[] Officials { get; set; }
        internal Team Team1 { get; private set; }
        internal Team Team2 { get; private set; }
        internal GameRulesInfoDto GameRules { get; set; }
        internal string[] Comments { get; set; }

        internal DateTime? GameStartedUtcTimeStamp { get; set; }
        internal DateTime? GameEndedUtcTimeStamp { get; set; }
        internal bool IsConferenceGame { get; set; }
        internal bool IsFinalized { get; set; }
        /// <summary>
        /// Derived: the game counts as finished once a finish time is stored, regardless of
        /// IsFinalized.
        /// </summary>
        internal bool IsFinished => GameEndedUtcTimeStamp != null;

        internal Period LastStartedPeriod { get; set; }
        internal Period LastConfirmedPeriod { get; set; }
        internal LicenseOptionsDto LicenseOptions { get; set; }


        /// <summary>
        /// Teams and officials start as empty, non-null collections; Comments, GameRules,
        /// GeneralGameInfo and the period fields start null.
        /// </summary>
        public GameDetailsValue()
        {
            Team1 = new Team();
            Team2 = new Team();
            Officials = Array.Empty<OfficialInfoDto>();
        }

        public override void StartRebootstrapping()
        {
            // Clearing before the base call means replayed events rebuild state from empty instead
            // of being layered onto old values.
            Clear();
            base.StartRebootstrapping();
        }

        public void Clear()
        {
            // New Team instances replace the old ones, so a Team reference taken earlier keeps its
            // old data.
            Team1 = new Team();
            Team2 = new Team();
            Officials = Array.Empty<OfficialInfoDto>();
            GameRules = null;
            Comments = Array.Empty<string>();
            GameStartedUtcTimeStamp = null;
            GameEndedUtcTimeStamp = null;
            IsFinalized = false;
            LastStartedPeriod = null;
            LicenseOptions = null;
            GeneralGameInfo = null;
        }

        internal GameDetailsModel GetGameDetailsModel(string reportName, DateTime reportGenerationDate, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            var model = new GameDetailsModel(reportName, reportGenerationDate);
            // Created up front so Umpires is an empty list, not null, when there are no umpires or
            // extra referees.
            model.Umpires = new List<Person>();
            if (GeneralGameInfo != null)
            {
                model.CompetitionName = GeneralGameInfo.CompetitionName(nameFormat);
                model.ArenaStadiumName = GeneralGameInfo.Venue(nameFormat);
                model.City = GeneralGameInfo.City;
                model.Attendance = GeneralGameInfo.SpectatorsCount;
                // Without a scheduled date, the report shows the local current time.
                model.GameDate = GeneralGameInfo.ScheduledOn.GetValueOrDefault(DateTime.Now);
                model.Gender = GeneralGameInfo.Gender;
                model.FlsGameNumber = GeneralGameInfo.Number.ToString();
                model.GameType = GeneralGameInfo.GameType;
                // ExternalId is used unless it is blank, e.g. ExternalId "" with Number 42 gives
                // GameNumber "42". FlsGameNumber always comes from Number.
                model.GameNumber = string.IsNullOrWhiteSpace(GeneralGameInfo.ExternalId)
                                        ? GeneralGameInfo.Number.ToString()
                                        : GeneralGameInfo.ExternalId;
            }

            if (Team1.Details != null)
            {
                model.Team1Code = Team1.Details.HeaderCode(nameFormat);
                model.Team1Name = Team1.Details.Name(nameFormat);
                model.Team1Advantage = Team1.Details.TeamAdvantage;
            }

            if (Team2.Details != null)
            {
                model.Team2Code = Team2.Details.HeaderCode(nameFormat);
                model.Team2Name = Team2.Details.Name(nameFormat);
                model.Team2Advantage = Team2.Details.TeamAdvantage;
            }

            // Deleted officials are skipped. A later Commissioner or TechnicalDelegate overwrites
            // an earlier one. The first Referee fills Referee, and any further referee joins
            // Umpires in list order, so [Umpire A, Referee B, Referee C] gives Referee B and
            // Umpires [A, C]. Other types are ignored.
            foreach (var headOfficial in Officials.Where(o => !o.IsDeleted))
            {
                // The second argument is true only for the Fiba name format.
                var official = new Person(headOfficial, nameFormat == NamesFormat.Fiba);
                if (headOfficial.OfficialType == OfficialTypeDto.Commissioner)
                {
                    model.Commissioner = official;
                }
                else if (headOfficial.OfficialType == OfficialTypeDto.TechnicalDelegate)
                {
                    model.TechnicalDelegate = official;
                }
                else if (headOfficial.OfficialType == OfficialTypeDto.Referee && model.Referee == null)
                {
                    model.Referee = official;
                }
                else if ((headOfficial.OfficialType == OfficialTypeDto.Referee && model.Referee != null)
                            || headOfficial.OfficialType == OfficialTypeDto.Umpire)
                {
                    model.Umpires.Add(official);
                }
            }

            if (GameStartedUtcTimeStamp != null)
            {
                // Uses the finish time, or the current UTC time while the game is still running; a
                // start at 18:00 and a finish at 19:45 give 1:45.
                model.GameDuration = (GameEndedUtcTimeStamp ?? DateTime.UtcNow)
                                    - GameStartedUtcTimeStamp.Value;
            }

            model.Comments = Comments;

            model.TimeRange = timeRange;
            // GameRules is read without a null check, so a rules update must have been applied
            // before a model is built.
            model.NumberOfPeriods = GameRules.NumberOfPeriods;
            model.IsFinalized = IsFinalized;
            model.LastConfirmedPeriod = LastConfirmedPeriod;

            model.PeriodLength = GameRules.PeriodLength;
            model.OvertimePeriodLength = GameRules.OverTimePeriodLength;

            return model;
        }
    }

    public class Team
    {
        /// <summary>
        /// Details stays null until a team info event arrives; GetGameDetailsModel checks for that
        /// before reading codes and names.
        /// </summary>
        public TeamGeneralInfoDto Details { get; set; }
        public TeamMemberInfoDto[] Members { get; set; }
        public PlayerInfoDto[] Players { get; set; }

        public Team()
        {
            Players = Array.Empty<PlayerInfoDto>();
            Members = Array.Empty<TeamMemberInfoDto>();
        }

        /// <summary>
        /// Puts the team back to its constructed state: no details and empty member and player
        /// arrays.
        /// </summary>
        internal void Reset()
        {
            Details = null;
            Members = Array.Empty<TeamMemberInfoDto>();
            Players = Array.Empty<PlayerInfoDto>();
        }
    }
}
