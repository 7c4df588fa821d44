/*
 * Marks the end of a game with its game time and a UTC finish time given at construction. The
 * finish time has no setter, so it cannot change afterwards.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class GameFinish : GameAction, IContainerMasterAction
{
    [DataMember(IsRequired = false, Name = "finishTimeUtc")]
    public DateTime? FinishTimeUtc { get; }

    public GameFinish(int id, GameTime gameTime, DateTime finishTimeUtc) : base(id, gameTime)
    {
        this.FinishTimeUtc = finishTimeUtc;
    }

    ActionContainer IContainerMasterAction.WrapInContainer() => new GameEndContainer(this);
}
