/*
 * Declares asynchronous callbacks for game-action changes, and each returns a Task. Every method
 * takes a correlation id and a fixture id string before its payload.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.GameActions;

public interface IGameActionHubClient
{
    /// <summary>
    /// afterId is nullable, so a call may name no action that the new one follows.
    /// </summary>
    Task OnGameActionAddedAfter(Guid correlationId, string fixtureId, Guid? afterId, GameAction action);

    Task OnGameActionUpdated(Guid correlationId, string fixtureId, GameAction action);

    Task OnGameActionsUpdated(Guid correlationId, string fixtureId, GameAction[] actions);

    Task OnGameActionDeleted(Guid correlationId, string fixtureId, GameAction action);

    /// <summary>
    /// Carries only the two identifiers, with no payload.
    /// </summary>
    Task OnGamesetEnded(Guid correlationId, string fixtureId);

    Task OnScoreboardChanged(Guid correlationId, string fixtureId, Scoreboard scoreboard);

    Task OnGameInterrupted(Guid correlationId, string fixtureId, InterruptionType? interruptionType);

    Task OnScoreReliabilityChanged(Guid correlationId, string fixtureId, ScoreReliabilityType scoreReliabilityType);

    Task OnGameNoteAdded(Guid correlationId, string fixtureId, GameNote gameNote);

    Task OnGameNoteUpdated(Guid correlationId, string fixtureId, GameNote gameNote);

    /// <summary>
    /// Unlike OnGameActionDeleted, which passes the whole action, this passes only the note's id.
    /// </summary>
    Task OnGameNoteDeleted(Guid correlationId, string fixtureId, Guid id);
}
