/*
 * Reads a fixture's game actions, keyed by a fixture id string and an action Guid. It can return
 * all of them, one by id, its next or previous neighbour, or use a Try form that reports a miss as
 * false.
 */
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Services
{
    public interface IActionService
    {
        IGameAction[] GetGameActions(string fixtureId);
        T GetGameAction<T>(string fixtureId, Guid id)
            where T : IGameAction;
        T GetNextGameAction<T>(string fixtureId, Guid id)
            where T : IGameAction;
        T GetPreviousGameAction<T>(string fixtureId, Guid id)
            where T : IGameAction;
        bool TryGetGameAction<T>(string fixtureId, Guid id, out T action)
            where T : IGameAction;
    }
}
