/*
 * Records a substitution for one team. The incoming and outgoing player ids start null and are
 * filled or cleared one at a time: SetPlayer picks the slot by the isOut flag, RemovePlayer clears
 * a matching slot, and IsEmpty reports when neither slot holds a player.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class Substitution : GameAction, IContainerMasterAction, IConfirmable
    {
        [DataMember(IsRequired = false, Name = "inPlayerId")]
        public int? InPlayerId { get; set; }

        [DataMember(IsRequired = false, Name = "outPlayerId")]
        public int? OutPlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "isConfirmed", IsRequired = false)]
        public bool IsConfirmed { get; set; }

        public bool IsEmpty => (OutPlayerId == null) && (InPlayerId == null);

        public Substitution(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
        {
            TeamId = teamId;
            GameTime = gameTime;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new SubstitutionContainer(this);

        /// <summary>
        /// Overwrites the chosen slot and leaves the other one unchanged.
        /// </summary>
        public void SetPlayer(int playerId, bool isOut)
        {
            if (isOut)
            {
                OutPlayerId = playerId;
            }
            else
            {
                InPlayerId = playerId;
            }
        }

        /// <summary>
        /// Does nothing when the team differs. Both slots are checked, so an id held in both is
        /// cleared from both, and an id held in neither leaves the action unchanged.
        /// </summary>
        public void RemovePlayer(TeamId teamId, int playerId)
        {
            if (teamId != TeamId)
            {
                return;
            }

            if (OutPlayerId == playerId)
            {
                OutPlayerId = null;
            }

            if (InPlayerId == playerId)
            {
                InPlayerId = null;
            }
        }
    }
}
