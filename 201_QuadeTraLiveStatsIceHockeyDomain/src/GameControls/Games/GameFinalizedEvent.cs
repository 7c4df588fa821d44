/*
 * Event moving the game to the Finalized state. It has no data of its own, only the GameState set
 * by the base class.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameFinalizedEvent: GameStateChangedEventBase
    {
        public GameFinalizedEvent(): base(GameState.Finalized)
        {
        }
    }
}
