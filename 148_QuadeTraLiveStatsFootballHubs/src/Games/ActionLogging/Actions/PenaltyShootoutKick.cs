/*
 * A shoot-out kick that adds only constructors and container wrapping to PenaltyKickBase. The
 * public empty constructor builds a blank kick. The internal one sets team and score, and sets the
 * taker through the PenaltyTaker setter, so PenaltyTakerPlayerId is filled as well.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class PenaltyShootoutKick : PenaltyKickBase, IContainerMasterAction
    {
        public PenaltyShootoutKick()
        {
        }

        internal PenaltyShootoutKick(int id, GameTime gameTime, TeamId teamId, Player penaltyTaker, Score score)
            : base(id, gameTime, teamId, score)
        {
            PenaltyTaker = penaltyTaker;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new PenaltyShootoutContainer(this);
    }
}
