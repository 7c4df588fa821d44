/*
 * Places an inserted action next to an existing one: that action's id plus a RelativeOrder value,
 * both required.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class GameActionRelativePosition
    {
        [DataMember(IsRequired = true, Name = "gameActionId")]
        public int GameActionId { get; set; }

        [DataMember(IsRequired = true, Name = "order")]
        public Events.RelativeOrder Order { get; set; }
    }
}
