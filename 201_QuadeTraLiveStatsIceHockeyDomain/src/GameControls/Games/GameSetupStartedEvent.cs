/*
 * Event marking the start of game setup. It records GameState NotCreated through the base
 * constructor and carries no other data.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameSetupStartedEvent : GameStateChangedEventBase
    {
        public GameSetupStartedEvent() : base(GameState.NotCreated) { }
    }
}
