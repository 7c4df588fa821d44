/*
 * Pairs a game action id with a RelativeOrder value; neither member is marked required in the
 * contract.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class GameActionRelativePosition
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        [DataMember(Name = "order")]
        public RelativeOrder Order { get; set; }
    }
}
