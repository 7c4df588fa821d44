/*
 * Base for every logged action: an optional integer id and the game time. They are set through
 * chained constructors: the fullest calls the id-only one, which calls the parameterless one.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public abstract class GameAction : IIdentifiable<int?>
{
    protected GameAction()
    {
    }

    protected GameAction(int id) : this()
    {
        this.Id = id;
    }

    protected GameAction(int id, GameTime gameTime) : this(id)
    {
        this.GameTime = gameTime;
    }

    [DataMember(IsRequired = false, Name = "id")]
    public int? Id { get; set; }

    [DataMember(IsRequired = true, Name = "gameTime")]
    public GameTime GameTime { get; set; }

    // This can be used in a NotificationContainer if the action is used
    // as a notification.
    internal ActionContainer Container { get; set; }
}
