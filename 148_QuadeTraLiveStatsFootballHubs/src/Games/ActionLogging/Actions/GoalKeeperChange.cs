/*
 * Records a goalkeeper change for one team at a game time. The entering and leaving ids are
 * non-nullable ints, so each reads 0 until SetEnteringPlayer or SetLeavingPlayer fills it, in
 * either order. Their setters are private, so those two methods are the only way to change them
 * after construction.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class GoalKeeperChange : GameAction, IContainerMasterAction
    {
        [DataMember(IsRequired = false, Name = "playerEnteringId")]
        public int PlayerEnteringId { get; private set; }

        [DataMember(IsRequired = false, Name = "playerLeavingId")]
        public int PlayerLeavingId { get; private set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public GoalKeeperChange(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
        {
            TeamId = teamId;
            GameTime = gameTime;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new GoalKeeperChangeContainer(this);

        /// <summary>
        /// Overwrites any earlier value; nothing compares it with the leaving player.
        /// </summary>
        public void SetEnteringPlayer(int playerId)
        {
            PlayerEnteringId = playerId;
        }

        public void SetLeavingPlayer(int playerId)
        {
            PlayerLeavingId = playerId;
        }
    }
}
