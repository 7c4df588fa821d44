/*
 * Picks the play-by-play translator that matches a game action's type. The four injected services
 * are stored once and passed only to the translators whose constructors take them. A new
 * translator object is built on every call, and nothing is cached between calls.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslatorFactory
{
    public class GameActionTranslatorFactory : IGameActionTranslatorFactory
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly IActionService _actionService;
        private readonly IResourceManager<Properties.Resources> _resourceManager;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public GameActionTranslatorFactory(IPlayByPlayMessageUtilities utilities, IActionService actionService, IResourceManager<Properties.Resources> resourceManager, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _actionService = actionService;
            _resourceManager = resourceManager;
            _leagueRulesetService = leagueRulesetService;
        }

        /// <summary>
        /// The choice depends on gameAction.Type alone; the action itself is not passed to any
        /// translator constructor.
        /// </summary>
        public IGameActionPbpTranslator GetGameActionTranslator(GameAction gameAction)
        {
            switch(gameAction.Type)
            {
                // EndOfPlay and Lateral are the only translators that get both the action service
                // and the ruleset service.
                case ActionType.EndOfPlay:
                    return new EndOfPlayActionPbpTranslator(_utilities, _actionService, _leagueRulesetService);

                // FairCatch, Fumble, Muff, OutOfBounds, Recover, Safety, Tackle and Touchdown
                // translators need only the message utilities.
                case ActionType.FairCatch:
                    return new FairCatchActionPbpTranslator(_utilities);

                case ActionType.FieldGoal:
                    return new FieldGoalActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.Fumble:
                    return new FumbleActionPbpTranslator(_utilities);

                case ActionType.Kickoff:
                    return new KickoffActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.KneelDown:
                    return new KneelDownActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.Lateral:
                    return new LateralActionPbpTranslator(_utilities, _actionService, _leagueRulesetService);

                case ActionType.Muff:
                    return new MuffActionPbpTranslator(_utilities);

                case ActionType.OutOfBounds:
                    return new OutOfBoundsActionPbpTranslator(_utilities);

                case ActionType.Pass:
                    // Pass is the only translator that is given the resource manager.
                    return new PassActionPbpTranslator(_utilities, _leagueRulesetService, _resourceManager);

                case ActionType.Penalties:
                    return new PenaltiesActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.Punt:
                    return new PuntActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.Recover:
                    return new RecoverActionPbpTranslator(_utilities);

                // Return gets the action service but not the ruleset service.
                case ActionType.Return:
                    return new ReturnActionPbpTranslator(_utilities, _actionService);

                // The Review and Touchback translators take no dependencies at all.
                case ActionType.Review:
                    return new ReviewActionPbpTranslator();

                case ActionType.Rush:
                    return new RushActionPbpTranslator(_utilities, _leagueRulesetService);

                case ActionType.Safety:
                    return new SafetyActionPbpTranslator(_utilities);

                case ActionType.Tackle:
                    return new TackleActionPbpTranslator(_utilities);

                case ActionType.Touchback:
                    return new TouchbackActionPbpTranslator();

                case ActionType.Touchdown:
                    return new TouchdownActionPbpTranslator(_utilities);

                // Any other action type yields null instead of an exception, so the result has to
                // be checked for null before it is used.
                default:
                    return null;
            }
        }
    }
}
