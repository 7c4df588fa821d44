/*
 * Holds readonly references to a players-on-pitch tracker and to the game setup and game state
 * aggregates, so they can be set only during construction.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {
        private readonly PlayersOnPitchTracker playersOnPitchTracker;
        private readonly GameSetupAggregate gameSetup;
        private readonly GameStateAggregate gameState;
    }
}
