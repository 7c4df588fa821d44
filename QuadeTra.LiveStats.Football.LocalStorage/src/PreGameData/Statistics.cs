using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    /// <summary>
    /// A player's competition record; the AsGk counts are the games played as goalkeeper.
    /// </summary>
    [DataContract]
    public class Statistics
    {
        [DataMember(Name = "goals")] public int Goals { get; set; }
        [DataMember(Name = "wins")] public int Wins { get; set; }
        [DataMember(Name = "draws")] public int Draws { get; set; }
        [DataMember(Name = "losses")] public int Losses { get; set; }
        [DataMember(Name = "winsAsGk")] public int WinsAsGk { get; set; }
        [DataMember(Name = "drawsAsGk")] public int DrawsAsGk { get; set; }
        [DataMember(Name = "lossesAsGk")] public int LossesAsGk { get; set; }
    }
}
