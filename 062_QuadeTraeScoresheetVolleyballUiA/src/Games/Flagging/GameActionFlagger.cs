using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.Logging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging
{
    /// <summary>
    /// Runs every registered flagger on a modified action and collects the actions whose flags
    /// changed.
    /// </summary>
    public class GameActionFlagger
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameActionFlagger>();

        private readonly List<IGameActionFlagger> _gameActionFlaggers;

        public GameActionFlagger(IEnumerable<IGameActionFlagger> gameActionFlaggers)
        {
            _gameActionFlaggers = gameActionFlaggers.ToList();
        }

        /// <summary>
        /// Updates game action flags based on a modified game action, return updated game actions
        /// </summary>
        /// <param name="fixtureId">Fixture id</param>
        /// <param name="modifiedGameAction">Modified game action, either existing action was modified, or a new one added</param>
        /// <param name="actions">Game actions that need to be flagged</param>
        public IReadOnlyCollection<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
        {
            // A set removes duplicates when several flaggers change the same action.
            var updatedActions = new HashSet<GameAction>();
            var currentGamesetActions = actions
                .Where(x => x.GamesetNumber == modifiedGameAction.GamesetNumber)
                .ToArray();

            foreach (var flagger in _gameActionFlaggers)
            {
                try
                {
                    // Each flagger yields lazily, so UnionWith is what actually performs its flag
                    // updates.
                    updatedActions.UnionWith(flagger.UpdateGameActionFlags(
                        fixtureId, modifiedGameAction,
                        flagger.IsCurrentGamesetFlagger
                        ? currentGamesetActions
                            : actions
                    ));
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "Flagger " + flagger.GetType().Name + " failed when processing flags");
                }
            }
            return updatedActions;
        }
    }
}
