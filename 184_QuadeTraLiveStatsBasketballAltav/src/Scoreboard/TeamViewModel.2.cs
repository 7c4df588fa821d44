/*
 * Serializable per-team scoreboard data. It holds identity and colours, score, shooting lines,
 * team totals, the player list and the three leader lists. All members except the leader lists are
 * required. ScoreboardValue.UpdateFromBoxScore fills the score, shooting, total and leader members
 * from box-score data, while the name, code, colours and players are set elsewhere.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [DataContract]
    public class TeamViewModel
    {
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
        /// Kept as preformatted text, "made/attempted" (e.g. "7/15"), not as numbers.
        /// </summary>
        [DataMember(Name = "fieldGoals", IsRequired = true)]
        public string FieldGoals { get; set; }

        /// <summary>
        /// Also text: a whole-number percentage followed by "%", e.g. "47%".
        /// </summary>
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
        /// Required in the contract. While it is null, UpdateFromBoxScore leaves player stats and
        /// leaders untouched.
        /// </summary>
        [DataMember(Name = "players", IsRequired = true)]
        public PlayerViewModel[] Players { get; set; }

        /// <summary>
        /// Optional. Holds at most three players with more than zero points, highest first; the
        /// rebound and assist lists follow the same rule.
        /// </summary>
        [DataMember(Name = "leadersByPoints")]
        public PlayerViewModel[] LeadersByPoints { get; set; }

        [DataMember(Name = "leadersByRebounds")]
        public PlayerViewModel[] LeadersByRebounds { get; set; }

        [DataMember(Name = "leadersByAssists")]
        public PlayerViewModel[] LeadersByAssists { get; set; }
    }
}
