/*
 * Marks the start of a phase at a game time, together with the team given at construction, which
 * is a required serialized member. It wraps itself in a PhaseStartContainer through
 * IContainerMasterAction.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class PhaseStart : GameAction, IContainerMasterAction
    {
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public PhaseStart(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
        {
            TeamId = teamId;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new PhaseStartContainer(this);
    }
}
