/*
 * Event moving the game to the PreGame state. GameState is fixed by the base constructor and
 * nothing else is carried.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameStateSetToPreGameEvent : GameStateChangedEventBase
    {
        public GameStateSetToPreGameEvent() : base(GameState.PreGame) { }
    }
}
