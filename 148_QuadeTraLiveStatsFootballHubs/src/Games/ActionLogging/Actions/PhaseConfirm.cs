/*
 * Marks a phase confirmation at a game time; unlike the other phase actions, it has no container.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class PhaseConfirm : GameAction
    {
        public PhaseConfirm(int id, GameTime gameTime) : base(id, gameTime)
        {
        }
    }
}
