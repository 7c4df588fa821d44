/*
 * Carries the per-match data every flag check reads: the fixture id used to tag timing metrics,
 * both teams, the game actions log, general game info and the ejection calculator. All properties
 * are get-only and set once by the constructor, which stores its arguments unchecked, so a null
 * shows up only when a check reads it.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging
{
    public sealed class MatchContext
    {
        public string FixtureId { get; }
        public Team TeamOne { get; }
        public Team TeamTwo { get; }
        public GameActionsLog ActionsLog { get; }
        public GeneralGameInfoDtoV2 GeneralGameInfo { get; }
        public IPlayerEjectionCalculator PlayerEjectionCalculator { get; }

        public MatchContext(string fixtureId, Team teamOne, Team teamTwo, GameActionsLog actionsLog, GeneralGameInfoDtoV2 generalGameInfo, IPlayerEjectionCalculator playerEjectionCalculator)
        {
            FixtureId = fixtureId;
            TeamOne = teamOne;
            TeamTwo = teamTwo;
            ActionsLog = actionsLog;
            GeneralGameInfo = generalGameInfo;
            PlayerEjectionCalculator = playerEjectionCalculator;
        }
    }
}
