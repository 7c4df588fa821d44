/*
 * Game-time section of an action log, holding the list of periods and the shared game clock. Both
 * are optional and serialize under the names period and gameClock.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time
{
    [DataContract]
    public class GameTimeModel
    {
        [DataMember(IsRequired = false, Name = "period")]
        public List<PeriodModel>? Periods { get; set; }

        [DataMember(IsRequired = false, Name = "gameClock")]
        public GameClockModel? GameClock { get; set; }
    }
}
