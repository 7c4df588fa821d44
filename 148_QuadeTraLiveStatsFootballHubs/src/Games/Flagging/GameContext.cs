/*
 * Bundles what a flagger reads: the fixture id, the rules, the action log and the container that
 * triggered the update. A null updated container makes the card and goalkeeper flaggers run a full
 * recalculation.
 */
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging; 
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class GameContext
    {
        public string               FixtureId       { get; }
        public GameActionLog        ActionLog       { get; }
        public Rules                Rules           { get; }
        public ActionContainer?     UpdatedContainer { get; }
        public GameContext(string fixtureId, Rules rules, GameActionLog actionLog, ActionContainer? updatedContainer = null)
        {
            FixtureId = fixtureId;
            Rules = rules;
            ActionLog = actionLog;
            UpdatedContainer = updatedContainer;
        }
    }
}
