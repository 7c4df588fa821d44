/*
 * Reads game actions for a fixture, as a whole log, by play or by drive, and looks up single
 * actions through Try methods that return a bool and pass the action out.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IActionService
    {
        GameAction[] GetGameActions(string fixtureId);
        PlayGameAction[] GetPlayActionLog(string fixtureId, Guid playId);
        GameAction[] GetDriveActionLog(string fixtureId, Guid driveId);
        /// <summary>
        /// The generic parameter narrows the result to a GameAction subtype.
        /// </summary>
        bool TryGetGameAction<T>(string fixtureId, Guid id, out T action) where T : GameAction;
        bool TryGetNextPlayAction<T>(string fixtureId, Guid playId, Guid actionId, out T action) where T : PlayGameAction;
        bool TryGetPreviousGameAction<T>(string fixtureId, Guid actionId, out T action) where T : GameAction;
        /// <summary>
        /// Takes fixtureId first, the reverse of IParticipationService.GetParticipatedPlayers.
        /// </summary>
        long[] GetParticipatedPlayers(string fixtureId, TeamId teamId);
        bool HasFlaggedActions(string fixtureId);
    }
}
