/*
 * Event recording that the game started. It fixes GameState to Active through the base class and
 * adds no members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameStartedEvent : GameStateChangedEventBase
    {
        public GameStartedEvent() : base(GameState.Active) { }
    }
}
