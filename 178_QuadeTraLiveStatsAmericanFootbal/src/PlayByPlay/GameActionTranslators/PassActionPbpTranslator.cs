/*
 * Builds the play-by-play sentence for a pass with a recorded result, covering completions,
 * incompletions, interceptions, spikes, sacks and sack fumbles. Yardage comes from the play's
 * aggregated statistics rather than the action. The spot after the pass is the play's line of
 * scrimmage moved by that yardage. A base sentence is chosen by result and try-play status, then
 * optionally wrapped by a broken-up template and after that by a QB-hurried template. The
 * context's last active player is updated first, from the receiver, passer or interceptor.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;
    using Services;
    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

    public class PassActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;
        private readonly IResourceManager<Properties.Resources> _resourceManager;

        public PassActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService, IResourceManager<Properties.Resources> resourceManager)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
            _resourceManager = resourceManager;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            // Passes without a result are skipped along with any non-pass action, so every branch
            // below can rely on Result having a value.
            if (!(action is PassAction pass && pass.Result.HasValue))
            {
                return PlayMessage.Empty;
            }

            // Runs before the switch, so the context is updated even if the switch later throws
            // for an unlisted result.
            SetLastActivePlayerOnPass(context, pass);
            var play = context.Play;
            var ruleset = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
            
            var gainLossYards = GetPassActionDistance(pass, context);

            // The reported end spot is derived, not read from the action: the play's line of
            // scrimmage is shifted by gainLossYards relative to play.TeamId under the league field
            // rules.
            var losAfterPass = play.LineOfScrimmage.AddYards(gainLossYards, play.TeamId, ruleset);
            var losAfterPassFormatted = _utilities.FormatYardLine(losAfterPass, context, string.Empty);

            var passerText =
                _utilities.GetTeamOrPlayerText(context.FixtureId, pass.PlayerOrTeam, pass.TeamId,
                    context.PlayerNameFormat);
            var receiverText = _utilities.GetPlayerText(context.FixtureId, pass.ReceiverId, context.PlayerNameFormat);
            var sackedByText = _utilities.GetPlayerText(context.FixtureId, pass.SackedByPlayerId, context.PlayerNameFormat);
            var isTryPlay = (play.PlayType == PlayType.Try);
            var passDirection = pass.Direction.ToString().ToLower();
            // Only gains over 10 count as deep: 11 yards gives Deep, while exactly 10 or any loss
            // gives Short. The lowercased direction is appended after a space unless its text is
            // empty.
            var passTypeInfo = gainLossYards > 10 ? Resources.Deep : Resources.Short;
            var passType = passTypeInfo + (string.IsNullOrEmpty(passDirection) ? string.Empty : " " + passDirection);

            // Formation and huddle come from the play's first snap action; with no snap, both
            // values passed to GetFormationMessage are null.
            var snapAction = context.PlayActions.OfType<SnapAction>().FirstOrDefault();
            var formationText = _utilities.GetFormationMessage(snapAction?.IsHuddle, snapAction?.Formation);

            // On non-try plays, completions and sacks carry yards and end spot. A completion with
            // negative yards inserts the Loss word before the end spot. Interceptions report the
            // action's own yard line and the interceptor instead. Any result outside the six
            // listed throws ArgumentOutOfRangeException.
            var passBaseOnResult = pass.Result switch
            {
                PassResult.Complete => isTryPlay
                    ? string.Format(Resources.PassMessageOnTry, formationText, passerText)
                    : string.Format(Resources.PassMessageOnComplete, formationText, passerText, passType, receiverText,
                        _utilities.GetYardsText(gainLossYards),
                        gainLossYards < 0 ? Resources.Loss + " " : string.Empty,
                        string.Format(Resources.ToTheYardLine, losAfterPassFormatted)),

                PassResult.Incomplete => string.Format(Resources.PassMessageOnIncomplete, formationText, passerText,
                    passType, string.IsNullOrEmpty(receiverText) ? string.Empty : " to " + receiverText),

                PassResult.Intercepted => string.Format(Resources.PassMessageOnInterception, formationText,
                    passerText, string.Format(Resources.ByPlayer, _utilities.GetPlayerText(context.FixtureId, pass.InterceptedByPlayerId, context.PlayerNameFormat)),
                    string.Format(Resources.AtYardline, _utilities.FormatYardLine(pass.YardLine, context, string.Empty))),

                PassResult.Spike => string.Format(Resources.PassMessageOnSpike, formationText, passerText),

                PassResult.Sack => isTryPlay
                    ? string.Format(Resources.PassMessageWhenSackedTryPlay, formationText, passerText,
                        GetSackedByText(sackedByText, pass, context))
                    : string.Format(Resources.PassMessageWhenSacked, formationText, passerText,
                        _utilities.GetYardsText(gainLossYards),
                        string.Format(Resources.ToTheYardLine, losAfterPassFormatted),
                        GetSackedByText(sackedByText, pass, context)),

                PassResult.SackFumble => isTryPlay
                    ? string.Format(Resources.PassMessageWhenSackFumbleTryPlay, formationText, passerText,
                        sackedByText, passerText)
                    : string.Format(Resources.PassMessageWhenSackFumble, formationText, passerText,
                        _utilities.GetYardsText(gainLossYards),
                        string.Format(Resources.ToTheYardLine, losAfterPassFormatted),
                        sackedByText, passerText),

                _ => throw new ArgumentOutOfRangeException()
            };

            // A broken-up pass wraps the result sentence, whatever the result was, with the
            // defender's name.
            if (pass.IsBrokenUp)
            {
                var passMessageResource = _resourceManager.Get(nameof(Resources.PassMessageBrokenUp));
                var playerText = _utilities.GetPlayerText(context.FixtureId, pass.BrokenUpByPlayerId,
                    context.PlayerNameFormat);

                passBaseOnResult =
                    string.Format(passMessageResource, passBaseOnResult, string.Format(Resources.ByPlayer, playerText));
            }

            // Without a hurry the message is returned here; with one, the possibly broken-up
            // sentence is wrapped once more by the hurry template.
            if (!pass.IsQbHurried)
            {
                return new PlayMessage(passBaseOnResult, false, " ");
            }
            
            var passMessageQbHurried = _resourceManager.Get(nameof(Resources.PassMessageQbHurried));
            var qbHurriedByPlayer = _utilities.GetPlayerText(context.FixtureId, pass.QbHurriedByPlayerId,
                context.PlayerNameFormat);
            var qbHurriedBySecondPlayer = _utilities.GetPlayerText(context.FixtureId, pass.QbHurriedBySecondPlayerId,
                context.PlayerNameFormat);

            // One or two hurrying players are joined with " and ". Names that format to null or
            // empty are left out, so a single hurrier gives just that name.
            return new PlayMessage(string.Format(passMessageQbHurried, passBaseOnResult, 
                string.Join(" and ", new[] {qbHurriedByPlayer, qbHurriedBySecondPlayer}.Where(x => !string.IsNullOrEmpty(x)))),
                false, " ");
        }

        /// <summary>
        /// Joins the sacker and the sack assist with ", ", dropping empty or whitespace-only names.
        /// It is used only by the two sack templates; sack fumbles pass the sacker alone.
        /// </summary>
        private string GetSackedByText(string sackedByText, PassAction pass, PlayTranslationContext context)
        {
            var sackAssistedByText = _utilities.GetPlayerText(context.FixtureId, pass.SackAssistedByPlayerId, context.PlayerNameFormat);
            return string.Join(", ", new[] { sackedByText, sackAssistedByText }.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        /// <summary>
        /// A completed pass credits the receiver, and any other result credits the passer or team.
        /// An interception then calls SetLastActivePlayer again, with the interceptor and the
        /// opposite team id.
        /// </summary>
        private void SetLastActivePlayerOnPass(PlayTranslationContext context, PassAction pass)
        {
            context.SetLastActivePlayer(pass.Result == PassResult.Complete
                    ? _utilities.GetPlayerText(context.FixtureId, pass.ReceiverId, context.PlayerNameFormat)
                    : _utilities.GetTeamOrPlayerText(context.FixtureId, pass.PlayerOrTeam, pass.TeamId, context.PlayerNameFormat),
                pass.TeamId);

            if (pass.Result == PassResult.Intercepted)
            {
                context.SetLastActivePlayer(
                    _utilities.GetPlayerText(context.FixtureId, pass.InterceptedByPlayerId, context.PlayerNameFormat),
                    pass.TeamId.GetOppositeTeam());
            }
        }

        /// <summary>
        /// Sacks and sack fumbles read the first rush statistic's distance, and other results read
        /// the pass statistic's; a missing statistic yields 0 yards.
        /// </summary>
        private static int GetPassActionDistance(PassAction action, PlayTranslationContext context)
        {
            var statisticsPlay = context.Statistics;

            if (action.Result.In(PassResult.SackFumble, PassResult.Sack))
            {
                return statisticsPlay.Rushes.FirstOrDefault()?.Distance ?? 0;
            }

            return statisticsPlay.Pass?.Distance ?? 0;
        }
    }
}
