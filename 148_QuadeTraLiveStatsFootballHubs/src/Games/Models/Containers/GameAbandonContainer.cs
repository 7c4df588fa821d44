/*
 * Wraps a game abandonment action in a serialized container under the required "gameAbandon"
 * member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GameAbandonContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "gameAbandon")]
    public GameAbandon GameAbandon { get; set; }
}
