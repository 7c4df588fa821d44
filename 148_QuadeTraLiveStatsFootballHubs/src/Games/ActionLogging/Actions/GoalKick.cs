/*
 * Records a goal kick for the team given at construction, with optional taken details and pitch
 * location that are assigned later.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class GoalKick : GameAction, IContainerMasterAction, ITakeable
    {
        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "takenDetails", IsRequired = false)]
        public TakenDetails TakenDetails { get; set; }

        [DataMember(Name = "pitchLocation", IsRequired = false)]
        public Location PitchLocation { get; set; }

        public GoalKick(int id, GameTime gameTime, TeamId team) : base(id, gameTime)
        {
            TeamId = team;
        }

        /// <summary>
        /// Explicit interface implementation: callers must hold the action as
        /// IContainerMasterAction to wrap it in its GoalKickContainer.
        /// </summary>
        ActionContainer IContainerMasterAction.WrapInContainer() => new GoalKickContainer(this);
    }
}
