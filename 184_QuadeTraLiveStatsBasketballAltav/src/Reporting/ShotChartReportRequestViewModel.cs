/*
 * Extends a report request, including its optional time range, with player id selections for each
 * team and four required filters on shot value and outcome.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ShotChartReportRequestViewModel : ReportRequestViewModel
    {
        /// <summary>
        /// Both id arrays are required members, so each team's list must be present even when it
        /// selects no players.
        /// </summary>
        [DataMember(Name = "team1PlayerIds", IsRequired = true)]
        public int[] Team1PlayerIds { get; set; }

        [DataMember(Name = "team2PlayerIds", IsRequired = true)]
        public int[] Team2PlayerIds { get; set; }

        [DataMember(Name = "show2Pointers", IsRequired = true)]
        public bool Show2Pointers { get; set; }

        [DataMember(Name = "show3Pointers", IsRequired = true)]
        public bool Show3Pointers { get; set; }

        [DataMember(Name = "showMade", IsRequired = true)]
        public bool ShowMade { get; set; }

        [DataMember(Name = "showMissed", IsRequired = true)]
        public bool ShowMissed { get; set; }
    }
}
