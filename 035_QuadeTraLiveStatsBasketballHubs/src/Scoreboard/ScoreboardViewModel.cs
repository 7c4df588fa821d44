/*
 * Data contracts for the scoreboard payload: two teams, each with identity, colors, score,
 * shooting splits as text, counting totals, its players and leader lists.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    [DataContract]
    public class ScoreboardViewModel
    {
        /// <summary>
        /// Both teams are required members, so deserializing a payload without either one fails.
        /// </summary>
        [DataMember(Name = "team1", IsRequired = true)]
        public TeamViewModel Team1 { get; set; }

        [DataMember(Name = "team2", IsRequired = true)]
        public TeamViewModel Team2 { get; set; }
    }

    [DataContract]
    public class TeamViewModel
    {
        /// <summary>
        /// Name and code are required text members; ScoreboardValue never sets them, so they stay
        /// null after a reset.
        /// </summary>
        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "code", IsRequired = true)]
        public string Code { get; set; }

        [DataMember(Name = "primaryColor", IsRequired = true)]
        public string PrimaryColor { get; set; }

        [DataMember(Name = "secondaryColor", IsRequired = true)]
        public string SecondaryColor { get; set; }

        [DataMember(Name = "score", IsRequired = true)]
        public int Score { get; set; }

        /// <summary>
        /// Shooting splits are preformatted text, made over attempted such as "5/12", with the
        /// matching percentage field holding rounded text such as "42%".
        /// </summary>
        [DataMember(Name = "fieldGoals", IsRequired = true)]
        public string FieldGoals { get; set; }

        [DataMember(Name = "fieldGoalsPercentage", IsRequired = true)]
        public string FieldGoalsPercentage { get; set; }

        [DataMember(Name = "threePointers", IsRequired = true)]
        public string ThreePointers { get; set; }

        [DataMember(Name = "threePointersPercentage", IsRequired = true)]
        public string ThreePointersPercentage { get; set; }

        [DataMember(Name = "freeThrows", IsRequired = true)]
        public string FreeThrows { get; set; }

        [DataMember(Name = "freeThrowsPercentage", IsRequired = true)]
        public string FreeThrowsPercentage { get; set; }

        [DataMember(Name = "rebounds", IsRequired = true)]
        public int Rebounds { get; set; }

        [DataMember(Name = "assists", IsRequired = true)]
        public int Assists { get; set; }

        [DataMember(Name = "steals", IsRequired = true)]
        public int Steals { get; set; }

        [DataMember(Name = "blocks", IsRequired = true)]
        public int Blocks { get; set; }

        /// <summary>
        /// Required, but ScoreboardValue leaves it null after a reset, and player figures are
        /// filled only once it is set.
        /// </summary>
        [DataMember(Name = "players", IsRequired = true)]
        public PlayerViewModel[] Players { get; set; }

        /// <summary>
        /// Optional, unlike the other members; ScoreboardValue fills each leader list with up to
        /// three players holding a positive value, highest first.
        /// </summary>
        [DataMember(Name = "leadersByPoints")]
        public PlayerViewModel[] LeadersByPoints { get; set; }

        [DataMember(Name = "leadersByRebounds")]
        public PlayerViewModel[] LeadersByRebounds { get; set; }

        [DataMember(Name = "leadersByAssists")]
        public PlayerViewModel[] LeadersByAssists { get; set; }
    }
}
