/*
 * Competition statistics for one player, adding identity fields and plus/minus.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class CompetitionStatisticsMessageTeamPlayer : CompetitionStatisticsMessageStatistics
    {
        /// <summary>
        /// Plus/minus is a double here and Pno an int, while the box score player stats use int and
        /// long.
        /// </summary>
        [DataMember(Name = "sPlusMinusPoints")]
        public double PlusMinusPoints { get; set; }
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        public CompetitionStatisticsMessageTeamPlayer()
        {
            // Names start empty rather than null.
            FamilyName = "";
            FirstName = "";
        }

        public CompetitionStatisticsMessageTeamPlayer Clone()
        {
            return (CompetitionStatisticsMessageTeamPlayer)MemberwiseClone();
        }
    }
}
