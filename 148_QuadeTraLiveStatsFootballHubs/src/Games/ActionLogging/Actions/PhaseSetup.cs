/*
 * Marks a phase setup at a game time, with no data beyond the base action, and wraps itself in a
 * PhaseSetupContainer through IContainerMasterAction.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class PhaseSetup : GameAction, IContainerMasterAction
    {
        public PhaseSetup(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new PhaseSetupContainer(this);
    }
}
