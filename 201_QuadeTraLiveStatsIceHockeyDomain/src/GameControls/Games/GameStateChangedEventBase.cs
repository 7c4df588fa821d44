/*
 * Base class for game state events. Each subclass passes a fixed GameState to the protected
 * constructor, and that value is serialized as gameState.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameStateChangedEventBase: IceHockeyEvent
    {
        /// <summary>
        /// Leaves GameState at the enum default. Because it is protected, only subclasses can call
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GameStateChangedEventBase()
        {
        }

        protected GameStateChangedEventBase(GameState gameState)
        {
            GameState = gameState;
        }

        [DataMember(Name = "gameState")]
        public GameState GameState { get; set; }
    }
}
