/*
 * Aggregated state for one game: general info, officials, both teams, rules, start and end time
 * stamps, last started period and license options. Clear puts every field back to the
 * constructor's empty state. StartRebootstrapping runs Clear before delegating to the base class,
 * so earlier values are gone when the rebuild begins. CreateReportHeader only reads this state,
 * filling each header field whose source is present and leaving the rest at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation
{
    public class GameDetailsValue : AggregatedValueBase
    {
        internal GeneralGameInfoDto GeneralGameInfo { get; set; }
        internal OfficialInfoDto[] Officials { get; set; }
        internal Team Team1 { get; private set; }
        internal Team Team2 { get; private set; }
        internal GameRulesInfoDto GameRules { get; set; }
        internal DateTime? GameStartedUtcTimeStamp { get; set; }
        internal DateTime? GameEndedUtcTimeStamp { get; set; }
        internal Period LastStartedPeriod { get; set; }
        internal LicenseOptionsDto LicenseOptions { get; set; }

        public GameDetailsValue()
        {
            Team1 = new Team();
            Team2 = new Team();
            // Officials starts as an empty array rather than null, so the filter in
            // CreateReportHeader works before any official arrives.
            Officials = new OfficialInfoDto[0];
        }

        public override void StartRebootstrapping()
        {
            // Clearing first means the base class sees an empty value when it begins
            // rebootstrapping.
            Clear();
            base.StartRebootstrapping();
        }

        public void Clear()
        {
            // Fresh Team instances replace the old ones instead of being reset, so any Team
            // reference handed out earlier keeps its old data.
            Team1 = new Team();
            Team2 = new Team();
            Officials = new OfficialInfoDto[0];
            GameRules = null;
            GameStartedUtcTimeStamp = null;
            GameEndedUtcTimeStamp = null;
            LastStartedPeriod = null;
            LicenseOptions = null;
            GeneralGameInfo = null;
        }

        internal ReportHeaderModel CreateReportHeader(string reportName, DateTime reportGenerationDate, NamesFormat nameFormat)
        {
            var model = new ReportHeaderModel(reportName, reportGenerationDate)
            {
                Umpires = new List<Person>()
            };
            if (GeneralGameInfo != null)
            {
                model.CompetitionName = GeneralGameInfo.CompetitionName(nameFormat);
                model.ArenaStadiumName = GeneralGameInfo.Venue(nameFormat);
                model.Attendance = GeneralGameInfo.SpectatorsCount;
                // With no scheduled time, the header shows the current local time rather than UTC.
                model.GameDate = GeneralGameInfo.ScheduledOn ?? DateTime.Now;
                // ExternalId is preferred unless it is null, empty or whitespace; otherwise the
                // numeric Number is printed.
                model.GameNumber = String.IsNullOrWhiteSpace(GeneralGameInfo.ExternalId) ? GeneralGameInfo.Number.ToString() : GeneralGameInfo.ExternalId;
            }
            if (Team1.Details != null)
            {
                model.Team1Code = Team1.Details.HeaderCode(nameFormat);
                model.Team1Name = Team1.Details.Name(nameFormat);
            }
            if (Team2.Details != null)
            {
                model.Team2Code = Team2.Details.HeaderCode(nameFormat);
                model.Team2Name = Team2.Details.Name(nameFormat);
            }
            // Officials flagged as deleted are skipped entirely.
            foreach (var official in Officials.Where(o => !o.IsDeleted))
            {
                var person = new Person(official, nameFormat == NamesFormat.International);
                switch (official.OfficialType)
                {
                    case OfficialTypeDto.Commissioner:
                        // A later commissioner overwrites an earlier one.
                        model.Commissioner = person;
                        break;
                    // The first referee becomes the referee and every later one is listed as an
                    // umpire; official types not covered by a case are left out of the header.
                    case OfficialTypeDto.Referee when model.Referee == null:
						model.Referee = person;
                        break;
                    case OfficialTypeDto.Referee when model.Referee != null:
					case OfficialTypeDto.Umpire:
                        model.Umpires.Add(person);
                        break;
                }
            }

            if (GameStartedUtcTimeStamp != null)
            {
                // An unfinished game is measured up to the current UTC time: a game started 90
                // minutes ago with no end stamp gives 1:30:00. Without a start stamp, GameDuration
                // stays at its default.
                model.GameDuration = (GameEndedUtcTimeStamp ?? DateTime.UtcNow) - GameStartedUtcTimeStamp.Value;
            }
            return model;
        }

    }
}
