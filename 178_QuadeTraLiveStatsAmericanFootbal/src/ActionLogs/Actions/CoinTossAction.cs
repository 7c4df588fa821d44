/*
 * Records a coin-toss game action: the toss type set at construction, the winner, whether the
 * choice was deferred, each team's chosen option and an end-zone direction. SetTeamChoices fills
 * the choice fields in one call, and GetStartingTeam works out the starting team from the two
 * choices alone.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class CoinTossAction : GameAction
    {
        public CoinTossAction(Guid id,
            CoinTossType type)
            : base(id, null)
        {
            CoinTossType = type;
        }

        public override ActionType Type => ActionType.CoinToss;

        public TeamId? WinnerTeamId { get; set; }

        public bool WasDeferred { get; set; }

        public CoinTossOption? TeamOneChoice { get; set; }

        public CoinTossOption? TeamTwoChoice { get; set; }

        public CoinTossType CoinTossType { get; set; }

        public CardinalDirection? EndZoneDirection { get; set; }

        public void SetTeamChoices(bool wasDeferred,
            CoinTossOption? teamOneChoice,
            CoinTossOption? teamTwoChoice,
            CardinalDirection? endZoneDirection)
        {
            WasDeferred = wasDeferred;
            TeamOneChoice = teamOneChoice;
            TeamTwoChoice = teamTwoChoice;
            EndZoneDirection = endZoneDirection;
        }

        /// <summary>
        /// Returns null until both choices are set. TeamOne starts if TeamTwo's choice is Kickoff
        /// or Defense, or if TeamOne's choice is Receive or Offense; otherwise TeamTwo starts. For
        /// example, TeamOne Kickoff and TeamTwo Receive match neither test, so the result is
        /// TeamTwo. WinnerTeamId and WasDeferred are not read.
        /// </summary>
        public TeamId? GetStartingTeam()
        {
            if (!this.TeamOneChoice.HasValue || !this.TeamTwoChoice.HasValue)
                return null;

            var startingTeam = TeamId.TeamTwo;

            if (this.TeamTwoChoice.In(CoinTossOption.Kickoff, CoinTossOption.Defense) ||
                this.TeamOneChoice.In(CoinTossOption.Receive, CoinTossOption.Offense))
                startingTeam = TeamId.TeamOne;

            return startingTeam;
        }
    }
}
