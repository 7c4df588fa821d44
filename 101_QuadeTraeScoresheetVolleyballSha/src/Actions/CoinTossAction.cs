/*
 * Records the coin toss for a game set: the winning team, what each team chose, the captains
 * involved and the signatures due. ServingTeamId and GetStartingLeftSideTeamId are worked out from
 * the two choices. One team's choice is expected to be serve or receive and the other's a court
 * side. The action counts as finished only once a winner and both choices are present and
 * IsConfirmed is true, so these are filled in after construction.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class CoinTossAction : GameAction, IInitialCourtStateAction, ISignoffGameAction, IConfirmableGameAction
{
    public CoinTossType CoinTossType { get; set; }
    public TeamId? WinnerTeamId { get; set; }

    public CoinTossOption? TeamOneChoice { get; set; }

    public CoinTossOption? TeamTwoChoice { get; set; }

    public long? TeamOneCaptainId { get; set; }
    public long? TeamTwoCaptainId { get; set; }

    public TeamId? ServingTeamId
    {
        get
        {
            // Serving is derived only once a winner exists. Team one's choice is checked first,
            // then team two's. For example, team one choosing Receive yields TeamTwo, and team two
            // choosing Serve also yields TeamTwo; with neither choice set the result is null.
            if (!WinnerTeamId.HasValue)
                return null;

            if (TeamOneChoice.In(CoinTossOption.Serve, CoinTossOption.Receive))
                return TeamOneChoice == CoinTossOption.Serve ? TeamId.TeamOne : TeamId.TeamTwo;
            if (TeamTwoChoice.In(CoinTossOption.Serve, CoinTossOption.Receive))
                return TeamTwoChoice == CoinTossOption.Serve ? TeamId.TeamTwo : TeamId.TeamOne;

            return null;
        }
    }

    public CoinTossAction(Guid id, DateTime time, int gamesetNumber, CoinTossType coinTossType) : base(id, time, gamesetNumber)
    {
        CoinTossType = coinTossType;

        // For initial game set, signature will be included
        Signatures = new List<SignatureContainer>();

        // Signatures starts as an empty list so it is never null. Only set 1 with signoff enabled
        // asks for the scorer and the team-one captain.
        if (!Ruleset.IsSignoffEnabled)
            return;

        if (gamesetNumber == 1)
        {
            Signatures = new List<SignatureContainer>
            {
                new(SignatureType.Scorer), new(SignatureType.TeamOneCaptain)
            };
        }
    }

    public bool IsConfirmed { get; set; }

    public override ActionType Type => ActionType.CoinToss;

    public List<SignatureContainer> Signatures { get; set; }
    public override bool IsWorkflowFinished => WinnerTeamId != null && TeamOneChoice != null && TeamTwoChoice != null && this.IsConfirmed;

    public void SetTeamChoices(CoinTossOption? teamOneChoice = null, CoinTossOption? teamTwoChoice = null)
    {
        // Both arguments default to null, so passing only one of them clears the other team's
        // choice.
        TeamOneChoice = teamOneChoice;
        TeamTwoChoice = teamTwoChoice;
    }

    /// <summary>
    /// Team one is the side chooser when its choice is LeftSide or RightSide, otherwise team two.
    /// For example, team two choosing RightSide puts TeamOne on the left, and if neither team
    /// picked a side the result is TeamOne.
    /// </summary>
    public TeamId GetStartingLeftSideTeamId()
    {
        // Team with Free Position option sets the player position wise
        var teamWithFreePosition = TeamOneChoice.In(CoinTossOption.LeftSide, CoinTossOption.RightSide) ? TeamId.TeamOne : TeamId.TeamTwo;
        var teamChoice = teamWithFreePosition == TeamId.TeamOne ? TeamOneChoice : TeamTwoChoice;

        return teamChoice == CoinTossOption.LeftSide ? teamWithFreePosition : teamWithFreePosition.GetOppositeTeam();
    }
}
