/*
 * Wraps the game start action. Its wire name is "gameAction", not "gameStart".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GameStartContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "gameAction")]
    public GameStart GameStart { get; set; }
}
