/*
 * Contract for a per-fixture service that reports updated game actions.
 */
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;

public interface IGameActionService
{
    /// <summary>
    /// Returns the updated actions as a read-only collection.
    /// </summary>
    IReadOnlyCollection<GameAction> GetUpdatedGameActions();

    void Initialize(string fixtureId);
}
