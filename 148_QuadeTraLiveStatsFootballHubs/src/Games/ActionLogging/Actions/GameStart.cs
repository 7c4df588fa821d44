/*
 * Marks the start of a game for the team given at construction. Each interface call to
 * WrapInContainer wraps it in a new GameStartContainer.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class GameStart : GameAction, IContainerMasterAction
{
    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    public GameStart(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
    {
        this.TeamId = teamId;
    }

    ActionContainer IContainerMasterAction.WrapInContainer() => new GameStartContainer(this);
}
