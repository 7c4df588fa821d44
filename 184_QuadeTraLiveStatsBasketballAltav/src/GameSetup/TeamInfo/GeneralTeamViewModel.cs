/*
 * Describes one team's identity and display settings within the game setup as a data contract. It
 * derives from ComparableDetails. The ID, names, codes, website and DwhTeamId carry Comparable
 * attributes with DisplayKey values, while colors, bench location and shooting direction carry
 * none. GameSetupViewModel creates one instance per team and sets Id and the opposite bench and
 * shooting sides.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using DisplayKey = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.DisplayKey;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo
{
    [DataContract]
    public class GeneralTeamViewModel : ComparableDetails
    {
        [DataMember(Name = "id", IsRequired = true)]
        [Comparable(Key = DisplayKey.TeamId)]
        public TeamIdDto Id { get; set; }

        [DataMember(Name = "name", IsRequired = true)]
        [Comparable(Key = DisplayKey.TeamName)]
        public string Name { get; set; }

        [DataMember(Name = "shortName", IsRequired = true)]
        [Comparable(Key = DisplayKey.TeamShortName)]
        public string ShortName { get; set; }

        [DataMember(Name = "longCode", IsRequired = true)]
        [Comparable(Key = DisplayKey.TeamLongCode)]
        public string LongCode { get; set; }

        [DataMember(Name = "shortCode", IsRequired = true)]
        [Comparable(Key = DisplayKey.TeamShortCode)]
        public string ShortCode { get; set; }

        /// <summary>
        /// Optional in the contract and stored as a non-nullable int, so an absent value reads as
        /// 0.
        /// </summary>
        [DataMember(Name = "dwhTeamId", IsRequired = false)]
        [Comparable(Key = DisplayKey.DwhTeamId)]
        public int DwhTeamId { get; set; }

        [DataMember(Name = "primaryColor", IsRequired = true)]
        public string PrimaryColor { get; set; }

        [DataMember(Name = "secondaryColor", IsRequired = true)]
        public string SecondaryColor { get; set; }

        [DataMember(Name = "benchLocation", IsRequired = true)]
        public LocationDto BenchLocation { get; set; }

        [DataMember(Name = "shootingDirection", IsRequired = true)]
        public LocationDto ShootingDirection { get; set; }

        /// <summary>
        /// No IsRequired is given here or on the next two international fields, so all three
        /// default to optional.
        /// </summary>
        [DataMember(Name = "nameInternational")]
        [Comparable(Key = DisplayKey.TeamNameInternational)]
        public string NameInternational { get; set; }

        [DataMember(Name = "shortNameInternational")]
        [Comparable(Key = DisplayKey.TeamShortNameInternational)]
        public string ShortNameInternational { get; set; }

        [DataMember(Name = "codeInternational")]
        [Comparable(Key = DisplayKey.TeamCodeInternational)]
        public string CodeInternational { get; set; }

        /// <summary>
        /// Optional like the international fields, so a missing website stays null.
        /// </summary>
        [DataMember(Name = "website", IsRequired = false)]
        [Comparable(Key = DisplayKey.TeamWebsite)]
        public string Website { get; set; }
    }
}
