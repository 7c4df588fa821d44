using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

/// <summary>
/// Abandonment of the game, recording only its type beyond the id and time.
/// </summary>
[DataContract]
// Game is bad for some reason. 
// Can be game quality (not enough players - no more players allowed to substitute back on, ref move)
// or more than 1 team is in bad state (one team can carry on when one clocks team has issue)
public class GameAbandon : GameAction, IContainerMasterAction
{
    [DataMember(Name = "type", IsRequired = true)]
    public GameAbandonType Type { get; set; }

    public GameAbandon(int id, GameTime gameTime) : base(id, gameTime)
    {
    }

    ActionContainer IContainerMasterAction.WrapInContainer() => new GameAbandonContainer(this);
}
