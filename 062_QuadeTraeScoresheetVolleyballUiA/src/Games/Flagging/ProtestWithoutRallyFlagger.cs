/*
 * Flags each protest in the current set that has no rally between it and the protest before it, or
 * the set's start, and clears the flag once a rally lies in between; only protests whose flag
 * changed are yielded.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public class ProtestWithoutRallyFlagger : IGameActionFlagger
{
    private readonly GameFeaturesProvider _gameFeaturesProvider;

    public FlagType FlaggerFlagType => FlagType.ProtestWithoutRally;

    public bool IsCurrentGamesetFlagger => true;

    public ProtestWithoutRallyFlagger(GameFeaturesProvider gameFeaturesProvider)
    {
        _gameFeaturesProvider = gameFeaturesProvider;
    }

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction,
        GameAction[] actions)
    {
        // The method is an iterator, so these checks and all flag updates run only when the caller
        // enumerates the result.
        if (_gameFeaturesProvider.IsProtestEnabled &&
            modifiedGameAction.Type.In(ActionType.Rally, ActionType.Protest))
        {
            if (!modifiedGameAction.IsWorkflowFinished)
                yield break;

            var fullActions = actions
                .Where(x => x.Type.In(ActionType.Rally, ActionType.Protest))
                .ToList();

            // Example: Protest, Rally, Protest, Protest gives true, false, true, since a rally
            // resets the value to false and each protest sets it back to true.
            var newValue = true;
            foreach (var action in fullActions)
            {
                switch (action)
                {
                    case RallyAction rally:
                        newValue = false;
                        break;
                    case ProtestAction protest:
                        if (action.TryUpdateFlag(newValue, FlaggerFlagType))
                            yield return action;
                        newValue = true;
                        break;
                }
            }
        }
    }
}
