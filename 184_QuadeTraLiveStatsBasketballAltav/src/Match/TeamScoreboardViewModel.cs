/*
 * Serializable scoreboard for one team: identity, names, colors, bench side, shooting direction,
 * score, timeouts left, possession flags and team fouls. The foul count shown to clients is
 * derived rather than stored and is capped at one above the bonus threshold.
 */
#region Using Directives

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class TeamScoreboardViewModel
    {
        [DataMember(Name = "id", IsRequired = true)]
        public TeamIdDto Id { get; set; }

        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Optional, so a scoreboard with no international name still deserializes.
        /// </summary>
        [DataMember(Name = "nameInternational", IsRequired = false)]
        public string NameInternational { get; set; }

        [DataMember(Name = "benchLocation", IsRequired = true)]
        public LocationDto BenchLocation { get; set; }

        [DataMember(Name = "primaryColorHexCode", IsRequired = true)]
        public string PrimaryColorHexCode { get; set; }

        [DataMember(Name = "secondaryColorHexCode", IsRequired = true)]
        public string SecondaryColorHexCode { get; set; }

        [DataMember(Name = "totalTeamFoulsCount", IsRequired = true)]
        public int TotalTeamFoulsCount { get; set; }

        [DataMember(Name = "teamFoulsCountBeforeBonus", IsRequired = true)]
        public int TeamFoulsCountBeforeBonus { get; set; }

        [DataMember(Name = "shootingDirection", IsRequired = true)]
        public LocationDto ShootingDirection { get; set; }

        [DataMember(Name = "leftTimeoutsCount", IsRequired = true)]
        public int LeftTimeoutsCount { get; set; }


        /// <summary>
        /// Computed from TotalTeamFoulsCount and TeamFoulsCountBeforeBonus: up to the threshold it
        /// equals the total, and past it the threshold plus one. With a threshold of 4, totals of
        /// 3, 4, 5 and 7 give 3, 4, 5 and 5.
        /// </summary>
        [DataMember(Name = "teamFoulsCount", IsRequired = true)]
        public int TeamFoulsCount
        {
            get
            {
                if (TotalTeamFoulsCount <= TeamFoulsCountBeforeBonus)
                {
                    return TotalTeamFoulsCount;
                }
                return TeamFoulsCountBeforeBonus + 1;
            }
        }

        [DataMember(Name = "score", IsRequired = true)]
        public int Score { get; set; }

        /// <summary>
        /// Two separate possession flags are kept: whether the possession arrow is set, and whether
        /// this team holds the ball.
        /// </summary>
        [DataMember(Name = "isPossessionArrowSet", IsRequired = true)]
        public bool IsPossessionArrowSet { get; set; }
        [DataMember(Name = "isPossessingBall", IsRequired = true)]
        public bool IsPossessingBall { get; set; }

    }
}
