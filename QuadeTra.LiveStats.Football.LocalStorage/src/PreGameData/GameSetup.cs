using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    /// <summary>
    /// The pre-match data of a football game as stored with the local game (LocalGame.SetSetupData);
    /// filled from the data warehouse fixture and read when the game is created.
    /// </summary>
    [DataContract]
    public class GameSetup
    {
        [DataMember(Name = "competition")] public Competition Competition { get; set; }
        [DataMember(Name = "venue")] public Venue Venue { get; set; }
        [DataMember(Name = "match")] public Match Match { get; set; }
        [DataMember(Name = "league")] public League League { get; set; }
        [DataMember(Name = "teamOne")] public Team TeamOne { get; set; }
        [DataMember(Name = "teamTwo")] public Team TeamTwo { get; set; }
        [DataMember(Name = "officials")] public Official[] Officials { get; set; }
        [DataMember(Name = "rules")] public Rules Rules { get; set; }
    }
}
