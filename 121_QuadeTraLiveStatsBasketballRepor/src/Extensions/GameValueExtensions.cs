/*
 * Builds the game header model that reports print from a GameValue snapshot: competition and venue
 * details, team codes and names, officials grouped by role, game duration, comments, and period
 * rules. Names are resolved through nameFormat, so the same game can be shown with local or
 * international names. If game info or a team's details are missing, those model fields keep their
 * defaults. If the game rules are missing, the period count and lengths become zero. When there is
 * no schedule date or finish time, the current synchronized UTC time is used, so the output for an
 * unfinished game depends on when this is called.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Extensions
{
    [PublicAPI]
    static class GameValueExtensions
    {
        public static GameDetailsModel ToGameDetailsModel(this GameValue value, string reportName, DateTime reportGenerationDate, NamesFormat nameFormat, Aggregators.Common.MatchTimeRange timeRange)
        {
            var model = new GameDetailsModel { ReportGenerationDate = reportGenerationDate, ReportTypeName = reportName };
            var gameInfo = value.GameSetup.GameInfo;
            var team1Info = value.GameSetup.TeamOne;
            var team2Info = value.GameSetup.TeamTwo;

            var officials = value.GameSetup.Officials;
            var startTime = value.GameState.MatchInfo.StartedTimeStampUtc;
            var endTime = value.GameState.MatchInfo.FinishTimeStampUtc;
            // ToList makes a new list, so adding the early-finish reason below does not change the
            // setup's own comment collection.
            var comments = value.GameSetup.GameComments.ToList();
            var isMatchCompleted = value.GameState.MatchInfo.IsCompleted;

            var lastConfirmedPeriod = value.GameState.LastConfirmedPeriod;
            // If GameRules is null, the period count is 0 and both period lengths are
            // TimeSpan.Zero, rather than throwing.
            var numberOfPeriods = value.GameSetup.GameRules?.NumberOfPeriods ?? 0;
            var periodLength = value.GameSetup.GameRules?.PeriodLength ?? TimeSpan.Zero;
            var overtimePeriodLength = value.GameSetup.GameRules?.OverTimePeriodLength?? TimeSpan.Zero;

            if (gameInfo != null)
            {
                model.CompetitionName = gameInfo.CompetitionName(nameFormat);
                model.ArenaStadiumName = gameInfo.Venue(nameFormat);
                model.City = gameInfo.City;
                model.Attendance = gameInfo.SpectatorsCount;
                // A game with no scheduled date is shown as taking place at the moment the report
                // is built.
                model.GameDate = gameInfo.ScheduledOn ?? SynchronizedDateTime.GetUtcNow();
                model.TimeZoneOffset = gameInfo.TimeZone;
                model.Gender = gameInfo.Gender;
                model.FlsGameNumber = gameInfo.GameNumber ?? string.Empty;
                model.GameType = gameInfo.GameType;
                // The stats engine external id wins whenever it is not blank. Otherwise the game
                // number is used, or an empty string if that is null. For example, a whitespace
                // external id and a game number of "17" give "17".
                model.GameNumber = !string.IsNullOrWhiteSpace(gameInfo.Id.StatsEngineExternalId) ? gameInfo.Id.StatsEngineExternalId ?? string.Empty : gameInfo.GameNumber ?? string.Empty;
            }
            if (team1Info.Details != null)
            {
                model.Team1Code = team1Info.Details.GetCode(nameFormat);
                model.Team1Name = team1Info.Details.GetName(nameFormat);
                model.Team1Advantage = team1Info.Details.TeamAdvantage;
            }
            if (team2Info.Details != null)
            {
                model.Team2Code = team2Info.Details.GetCode(nameFormat);
                model.Team2Name = team2Info.Details.GetName(nameFormat);
                model.Team2Advantage = team2Info.Details.TeamAdvantage;
            }

            // Deleted officials never appear in the header.
            var activeOfficials = officials.Where(o => o.IsDeleted == false);
            foreach (var official in activeOfficials)
            {
                // The flag passed is true only for the International format.
                var person = new PersonModel(official, nameFormat == NamesFormat.International);
                if (official.OfficialType == OfficialTypeDto.Commissioner)
                {
                    // If several commissioners are present, the last one in list order is kept.
                    // The same applies to technical delegates.
                    model.Commissioner = person;
                }
                else if (official.OfficialType == OfficialTypeDto.TechnicalDelegate)
                {
                    model.TechnicalDelegate = person;
                }
                else if (official.OfficialType == OfficialTypeDto.Referee && model.Referee == null)
                {
                    // The first active referee in list order fills Referee. Later referees go into
                    // Umpires. Officials of any other type are ignored.
                    model.Referee = person;
                }
                else if ((official.OfficialType == OfficialTypeDto.Referee && model.Referee != null) ||
                         official.OfficialType == OfficialTypeDto.Umpire)
                {
                    model.Umpires.Add(person);
                }
            }
            if (startTime != null)
            {
                // For a game that has not finished, this is the time elapsed so far. For example,
                // a start at 18:00 with no finish time and a current time of 19:30 gives 1 hour 30
                // minutes.
                model.GameDuration = (endTime ?? SynchronizedDateTime.GetUtcNow()) - startTime.Value;
            }

            var earlyFinishReason = value.GameState.MatchInfo.EarlyFinishReason;
            if (earlyFinishReason != null)
            {
                // The early-finish reason is added after the setup comments, so it is always the
                // last comment.
                comments.Add(earlyFinishReason);
            }

            model.Comments = comments.ToArray();

            model.TimeRange = timeRange;
            model.NumberOfPeriods = numberOfPeriods;
            model.IsFinalized = isMatchCompleted;
            model.LastConfirmedPeriod = lastConfirmedPeriod;
            model.PeriodLength = periodLength;
            model.OvertimePeriodLength = overtimePeriodLength;

            return model;
        }
    }
}
