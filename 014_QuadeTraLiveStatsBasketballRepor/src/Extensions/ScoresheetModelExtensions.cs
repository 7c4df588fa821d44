/*
 * Gives a scoresheet's scheduled start and game-end instants, passed through SpecifyTimeZone with
 * the model's TimeZone. A null model or a missing UTC timestamp yields null.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class ScoresheetModelExtensions
    {
        public static DateTime? GetScheduledOnTime(this ScoresheetModel model)
        {
            var timeZone = model?.TimeZone;
            return model?.GameInformation.ScheduledOnUtc?.SpecifyTimeZone(timeZone);
        }
        
        public static DateTime? GetGameEndedTime(this ScoresheetModel model)
        {
            var timeZone = model?.TimeZone;
            return model?.LastEndedPeriodUtcTimeStamp?.SpecifyTimeZone(timeZone);
        }
    }
}
