/*
 * Runs each registered play flagger for a play, or each game action flagger that applies to an
 * action. The actions they report are merged into one set, so an action returned by several
 * flaggers appears once, by GameAction's equality. A play flagger that throws is logged and
 * skipped. An exception from a game action flagger reaches the caller.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class GameActionAndPlayFlagger : IGameActionAndPlayFlagger
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameActionAndPlayFlagger>();

        private readonly List<IPlayFlagger> playFlaggers;
        private readonly List<IGameActionFlagger> gameActionFlaggers;

        public GameActionAndPlayFlagger(IEnumerable<IPlayFlagger> playFlaggers, IEnumerable<IGameActionFlagger> gameActionFlaggers)
        {
            // Both lists are built once, so the injected sequences are enumerated only at
            // construction.
            this.playFlaggers = playFlaggers.ToList();
            this.gameActionFlaggers = gameActionFlaggers.ToList();
        }

        public IReadOnlyCollection<GameAction> UpdatePlayFlags(System.Guid playId, FlaggerMetadata metadata)
        {
            var updatedGameActions = new HashSet<GameAction>();
            foreach (var playFlagger in playFlaggers)
            {
                try
                {
                    // UnionWith enumerates a possibly lazy result inside the try, so an exception
                    // raised during iteration is caught too. Actions added before the throw stay
                    // in the set.
                    updatedGameActions.UnionWith(playFlagger.UpdatePlayFlags(playId, metadata));
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failed to process " + playFlagger.GetType().FullName + " flag");
                }
            }

            return updatedGameActions;
        }

        public IReadOnlyCollection<GameAction> UpdateGameActionFlags(GameAction gameAction, FlaggerMetadata metadata)
        {
            // Where is lazy: IsApplicable is called for each flagger as the loop reaches it, once
            // per call.
            var applicableFlaggers = gameActionFlaggers.Where(x => x.IsApplicable(gameAction));
            var updatedGameActions = new HashSet<GameAction>();
            foreach (var applicableFlagger in applicableFlaggers)
            {
                // Not wrapped in a try, unlike the play flaggers above, so a failure here ends the
                // whole update.
                var updatedActions = applicableFlagger.UpdateGameActionFlags(gameAction, metadata);
                updatedGameActions.UnionWith(updatedActions);
            }

            return updatedGameActions;
        }
    }
}
