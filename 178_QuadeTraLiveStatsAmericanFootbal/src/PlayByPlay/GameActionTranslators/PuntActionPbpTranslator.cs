/*
 * Describes a punt as punter, distance and landing spot, adding the blocker when the punt was
 * blocked. The punter is read from the play's first snap action, so a play without a snap yields
 * an empty message. The starting spot is the yard line of the nearest earlier action in the play
 * that has one, falling back to the play's line of scrimmage. The distance is taken from the punt
 * statistic whose game action id matches this action's.
 */
using System;
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;
    using Services;
    using Domain.Shared;
    using Domain.Shared.Extension;
    using Domain.Shared.LeagueRulesets.Rules;

    public class PuntActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;
        
        public PuntActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is PuntAction puntAction))
            {
                return PlayMessage.Empty;
            }

            var actions = context.PlayActions;
            var play = context.Play;
            var snapAction = actions.OfType<SnapAction>().FirstOrDefault();

            if (snapAction == null)
            {
                return PlayMessage.Empty;
            }

            // The punt must be an element of PlayActions: IndexOf returns -1 otherwise, and the
            // ArraySegment constructor throws for a negative count.
            var actionIndex = Array.IndexOf(actions, action);

            // Only actions before the punt are searched, and the last of them with a yard line
            // wins. Its YardLine may still be null, which also falls back to the play's line of
            // scrimmage.
            var lineOfScrimmage = new ArraySegment<GameAction>(actions, 0, actionIndex).OfType<IActionWithYardLine>().LastOrDefault()?.YardLine;

            if (lineOfScrimmage == null)
            {
                lineOfScrimmage = play.LineOfScrimmage;
            }

            var ruleset = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
            var distance = context.Statistics.Punts?
                               .FirstOrDefault(x => x.GameActionId == action.Id)?
                               .Distance ?? 0;

            // A missing punt statistic gives a distance of 0, so the reported spot is computed
            // with zero yards from the start spot.
            var losAfterPunt = lineOfScrimmage.AddYards(distance, play.TeamId, ruleset);
            var losAfterPuntFormatted = _utilities.FormatYardLine(losAfterPunt, context, string.Empty);

            var playerName = _utilities.GetTeamOrPlayerText(context.FixtureId, snapAction.Punter, puntAction.TeamId, context.PlayerNameFormat);
            var baseMessage = string.Format(
                Resources.PuntMessage, 
                playerName,
                _utilities.GetYardsText(distance),
                string.Format(Resources.ToTheYardLine, losAfterPuntFormatted));

            if (!puntAction.Blocked)
            {
                return new PlayMessage(baseMessage, false, " ");
            }

            // A blocked punt keeps the base sentence and wraps it with the blocker's name.
            var playerWhoBlockedText = _utilities.GetPlayerText(context.FixtureId, puntAction.BlockedByPlayerId, context.PlayerNameFormat);
            return new PlayMessage(
                string.Format(Resources.BlockedPuntMessage,
                    baseMessage,
                    string.Format(Resources.BlockedBy,
                        string.Format(Resources.ByPlayer, playerWhoBlockedText))),
                false,
                " ");
        }
    }
}
