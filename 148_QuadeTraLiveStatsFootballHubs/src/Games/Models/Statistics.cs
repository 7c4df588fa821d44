/*
 * A serializable set of counters for goals, wins, draws and losses, with separate results counted
 * as goalkeeper. Unlike the other models here, its wire names are PascalCase and match the
 * property names exactly.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Statistics
    {
        [DataMember(Name = "Goals")]
        public int Goals { get; set; }

        [DataMember(Name = "Wins")]
        public int Wins { get; set; }
        
        [DataMember(Name = "Draws")]
        public int Draws { get; set; }
        
        [DataMember(Name = "Losses")]
        public int Losses { get; set; }
        
        [DataMember(Name = "WinsAsGk")]
        public int WinsAsGk { get; set; }
        
        [DataMember(Name = "DrawsAsGk")]
        public int DrawsAsGk { get; set; }
        
        [DataMember(Name = "LossesAsGk")]
        public int LossesAsGk { get; set; }
    }
}
