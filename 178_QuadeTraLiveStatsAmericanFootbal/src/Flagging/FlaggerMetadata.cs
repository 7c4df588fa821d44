/*
 * Passes a fixture id with its game actions and plays to flaggers, which read them as the match's
 * current state.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class FlaggerMetadata
    {
        public string FixtureId { get; set; }

        public GameAction[] Actions { get; set; }

        public Play[] Plays { get; set; }
    }
}
