/*
 * Holds one team's descriptive setup data: names and codes, color, advantage, an exhibition flag,
 * win and loss records, team-level sanction flags and a staff list. Instances compare by value
 * through the Equatable base, using every property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes
{
    public class TeamDetails : Equatable
    {
        [DataMember(Name = "statsEngineId")]
        public int StatsEngineId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "color")]
        public string Color { get; set; }

        [DataMember(Name = "teamAdvantage")]
        public TeamAdvantage TeamAdvantage { get; set; }

        [DataMember(Name = "isExhibitionGame")]
        public bool IsExhibitionGame { get; set; }

        [DataMember(Name = "overallWins")]
        public int OverallWins { get; set; }

        [DataMember(Name = "overallLosses")]
        public int OverallLosses { get; set; }

        [DataMember(Name = "conferenceWins")]
        public int ConferenceWins { get; set; }

        [DataMember(Name = "conferenceLosses")]
        public int ConferenceLosses { get; set; }

        [DataMember(Name = "isTeamAssignedYellowCard")]
        public bool IsTeamAssignedYellowCard { get; set; }

        [DataMember(Name = "isTeamAssignedImproperRequestSanction")]
        public bool IsTeamAssignedImproperRequestSanction { get; set; }

        [DataMember(Name = "isTeamAssignedDelaySanction")]
        public bool IsTeamAssignedDelaySanction { get; set; }

        /// <summary>
        /// Starts as an empty list, so GetEqualityComponents can sort it. Assigning null makes
        /// equality checks throw, because OrderBy is called on this list.
        /// </summary>
        [DataMember(Name = "staff")]
        public List<Staff> Staff { get; set; } = new();

        /// <summary>
        /// Yields every scalar property in a fixed order, then each staff entry one at a time.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.StatsEngineId;
            yield return this.Name;
            yield return this.ShortName;
            yield return this.ShortCode;
            yield return this.LongCode;
            yield return this.CountryCode;
            yield return this.Color;
            yield return this.TeamAdvantage;
            yield return this.IsExhibitionGame;
            yield return this.OverallWins;
            yield return this.OverallLosses;
            yield return this.ConferenceWins;
            yield return this.ConferenceLosses;
            yield return this.IsTeamAssignedYellowCard;
            yield return this.IsTeamAssignedImproperRequestSanction;
            yield return this.IsTeamAssignedDelaySanction;
            // Sorting by Id makes equality ignore the order of the Staff list. For example, staff
            // with ids 2 then 1 and staff with ids 1 then 2 both yield the entries in the order 1,
            // 2, so the two teams still compare equal.
            foreach (var staff in this.Staff.OrderBy(x => x.Id))
            {
                yield return staff;
            }
        }
    }
}
