/*
 * Publishes a coin toss as a CoinToss live-stream action once a winner is known. The action's team
 * is the toss winner. Each team's recorded choice becomes one qualifier, whose name depends on
 * whether the choice is about service or court side and on whether that team won the toss. The
 * value is a lowercase word. The action stays marked as possible until the toss workflow is
 * finished.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class CoinTossHandler : GameActionHandler
    {
        public CoinTossHandler(LiveStreamContext context)
            : base(context)
        {
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            var coinTossAction = (CoinTossAction)gameAction;
            // With no winner, nothing is created or updated, so an undecided toss sends no
            // message.
            if (!coinTossAction.WinnerTeamId.HasValue)
            {
                return;
            }

            var liveStreamAction = GetOrAddLiveStreamAction(coinTossAction, ActionType.CoinToss, timeActual);
            liveStreamAction.ActionSubtype = ActionSubtype.None;
            liveStreamAction.TeamNumber = MapTeamNumber(coinTossAction.WinnerTeamId);
            liveStreamAction.Qualifiers = GetQualifiers(coinTossAction);
            // A toss still in progress is published as provisional and becomes final when its
            // workflow finishes.
            liveStreamAction.IsPossible = !coinTossAction.IsWorkflowFinished;

            if (LiveStreamActionLog.Update(liveStreamAction))
            {
                AddActionMessage(liveStreamAction);
            }
        }

        /// <summary>
        /// Yields zero, one or two qualifiers, with team one's before team two's. A team whose
        /// choice is unset adds none.
        /// </summary>
        private List<Qualifier> GetQualifiers(CoinTossAction coinTossAction)
        {
            if (!coinTossAction.WinnerTeamId.HasValue)
            {
                return null;
            }

            var coinFlipWonByTeamId = coinTossAction.WinnerTeamId.Value;

            var resultQualifiers = new List<Qualifier>();
            if (coinTossAction.TeamOneChoice.HasValue)
            {
                // Example: TeamTwo wins, TeamOne picks LeftSide and TeamTwo picks Serve. TeamOne
                // gives LoserChoiceCourt "left" and TeamTwo gives WinnerChoiceService "serve".
                resultQualifiers.Add(
                    GetTeamChoiceQualifier(
                        coinTossAction.TeamOneChoice.Value,
                        coinFlipWonByTeamId == TeamId.TeamOne));
            }

            if (coinTossAction.TeamTwoChoice.HasValue)
            {
                resultQualifiers.Add(
                    GetTeamChoiceQualifier(
                        coinTossAction.TeamTwoChoice.Value,
                        TeamId.TeamTwo == coinFlipWonByTeamId));
            }

            return resultQualifiers;
        }

        private Qualifier GetTeamChoiceQualifier(CoinTossOption teamChoice, bool isWinner)
        {
            var qualifierName = GetQualifierName(teamChoice, isWinner);
            var qualifierValue = GetQualifierValue(teamChoice);

            return new Qualifier(qualifierName, qualifierValue);
        }

        /// <summary>
        /// Only Serve and Receive take the service names; every other option, including any that is
        /// added later, falls to the court names.
        /// </summary>
        private ActionQualifierName GetQualifierName(CoinTossOption teamChoice, bool isWinner)
        {
            ActionQualifierName qualifierName;
            // Serve and Receive share one qualifier pair, and the court sides LeftSide and RightSide use
            // the other.
            if (teamChoice.In(CoinTossOption.Serve, CoinTossOption.Receive))
            {
                qualifierName = isWinner
                    ? ActionQualifierName.WinnerChoiceService
                    : ActionQualifierName.LoserChoiceService;
            }
            else
            {
                qualifierName = isWinner
                    ? ActionQualifierName.WinnerChoiceCourt
                    : ActionQualifierName.LoserChoiceCourt;
            }

            return qualifierName;
        }

        /// <summary>
        /// Any option not listed throws NotSupportedException, which aborts Handle for that toss. A
        /// new CoinTossOption value must be added here.
        /// </summary>
        private string GetQualifierValue(CoinTossOption teamChoice)
        {
            switch (teamChoice)
            {
                case CoinTossOption.LeftSide:
                    return "left";
                case CoinTossOption.RightSide:
                    return "right";
                case CoinTossOption.Serve:
                    return "serve";
                case CoinTossOption.Receive:
                    return "receive";
                default:
                    throw new NotSupportedException($"Coin toss option not supported: {teamChoice}");
            }
        }
    }
}
