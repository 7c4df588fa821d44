/*
 * Flags game actions whose player was not on court at the time of that action, using per-team
 * on-court line-ups that the aggregator looks up by fixture and action id. FlagContainers walks
 * every action in game-action containers from the changed container onward and asks ShouldFlag
 * about each one. ShouldFlag skips actions without a player and substitutions, and sends assists
 * to ShouldFlagAssist. An assist inside a free-throw container that has a foul is judged against
 * the line-up at the foul instead, and its flag then carries a specific message in place of the
 * default text.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    public sealed class PlayerNotOnCourtFlag : FlagBase, IFlag
    {
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;

        public PlayerNotOnCourtFlag(PlayersOnCourtReadModelAggregator playersOnCourtAggregator)
        {
            _playersOnCourtAggregator = playersOnCourtAggregator;
        }

        private bool ShouldFlag(string fixtureId, ActionViewModel action, out string customMessage)
        {
            customMessage = null;

            if (action.Player == null) {
                return false;
            }

            // Line-ups are looked up per action, so each action is judged against the court at its
            // own point in the log; the result is indexed by team id.
            var playersOnCourt = _playersOnCourtAggregator.GetPlayersOnCourt(fixtureId, action.Id);

            long[] playersOnCourtForTeam = playersOnCourt[action.Player.TeamId];
            if (action is AssistViewModel assist) {
                return ShouldFlagAssist(fixtureId, assist, playersOnCourtForTeam, out customMessage);
            }

            // Substitutions are never flagged here, although the team lookup above still runs for
            // them.
            if (action is SubstitutionViewModel) {
                return false;
            }

            return !playersOnCourtForTeam.Contains(action.Player.Id);
        }

        private bool ShouldFlagAssist(string fixtureId, AssistViewModel assist, IEnumerable<long> teamPlayersOnCourt, out string customMessage)
        {
            customMessage = null;

            // Assists outside a free-throw container, or in one without a foul, follow the
            // ordinary on-court rule.
            if (assist.Container is not FreeThrowContainerViewModel freethrowContainer || freethrowContainer.Foul == null) {
                return !teamPlayersOnCourt.Contains(assist.Player.Id);
            }

            // Free-throw assists are checked at the foul's position, so substitutions logged
            // between the foul and the free throws do not affect the result; the team comes from
            // the assist's own TeamId.
            var playersOnCourtAtTimeOfFoul = _playersOnCourtAggregator.GetPlayersOnCourt(fixtureId, freethrowContainer.Foul.Id)[assist.TeamId];
            var flag = !playersOnCourtAtTimeOfFoul.Contains(assist.Player.Id);
            if (flag) {
                customMessage = Resources.Flagged_FreeThrow_Assist_Player_Not_On_Court;
            }

            return flag;
        }

        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            var actions = matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id).OfType<GameActionContainerViewModel>().SelectMany(c => c.GetActions());
            foreach (ActionViewModel action in actions) {
                var shouldFlag = ShouldFlag(matchContext.FixtureId, action, out var customMessage);
                // The default flag is built for every action, including unflagged ones and ones
                // without a player, because ToggleActionFlags takes a flag either way; a custom
                // message from the assist check replaces it.
                var flag = FlagViewModel.PlayerNotOnCourt(
                            shirtNumber: action.Player?.ShirtNumber,
                            fullName: action.Player?.FullName);

                if (!string.IsNullOrEmpty(customMessage)) {
                    flag = FlagViewModel.PlayerNotOnCourt(
                        message: customMessage,
                        shirtNumber: action.Player?.ShirtNumber,
                        fullName: action.Player?.FullName);
                }

                ToggleActionFlags(action, shouldFlag, flag, updatedContainerIds);
            }
        }
    }
}
