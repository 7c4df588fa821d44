/*
 * Root of the pre-game data held in LocalGame.SetupData. It gathers the competition, venue, match,
 * league, both teams, officials, rules and discipline under the JSON keys given by each
 * DataMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class GameSetup
    {
        [DataMember(Name = "competition")]
        public Competition Competition { get; set; }

        [DataMember(Name = "venue")]
        public Venue Venue { get; set; }

        /// <summary>
        /// The Match property is read from and written to the key "game", not "match".
        /// </summary>
        [DataMember(Name = "game")]
        public Match Match { get; set; }

        [DataMember(Name = "league")]
        public League League { get; set; }

        [DataMember(Name = "teamOne")]
        public Team TeamOne { get; set; }

        [DataMember(Name = "teamTwo")]
        public Team TeamTwo { get; set; }

        [DataMember(Name = "officials")] 
        public Official[] Officials { get; set; }

        [DataMember(Name = "rules")]
        public Rules Rules { get; set; }

        [DataMember(Name = "discipline")]
        public Discipline Discipline { get; set; }
    }
}
