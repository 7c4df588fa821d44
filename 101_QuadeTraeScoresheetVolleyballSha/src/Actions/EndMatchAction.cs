/*
 * Records the end of a match with its end time, optional winner, reason and a separate MatchEndId.
 * It also holds the list of signatures the match needs. The action counts as finished only once
 * MatchConfirmEndTime has been set after construction.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class EndMatchAction : GameAction, ISignoffGameAction
{
    public DateTime MatchEndTime { get; set; }
    public DateTime? MatchConfirmEndTime { get; set; }
    public TeamId? Winner { get; set; }
    public ReasonOfEnding Reason { get; set; }
    public Guid MatchEndId { get; set; }

    public EndMatchAction(Guid id, DateTime time, int gamesetNumber, DateTime matchEndTime, TeamId? winner,
        ReasonOfEnding reason, Guid matchEndId) : base(id, time, gamesetNumber)
    {
        MatchEndTime = matchEndTime;
        Winner = winner;
        Reason = reason;
        MatchEndId = matchEndId;

        // Without signoff the list is empty rather than null, so code iterating Signatures needs
        // no null check.
        if (!Ruleset.IsSignoffEnabled)
        {
            Signatures = new List<SignatureContainer>();
            return;
        }

        // With signoff enabled, both scorers, both captains and both referees must each
        // sign.
        Signatures = new List<SignatureContainer>
        {
            new(SignatureType.Scorer),
            new(SignatureType.TeamOneCaptain),
            new(SignatureType.TeamTwoCaptain),
            new(SignatureType.SecondReferee),
            new(SignatureType.SecondScorer),
            new(SignatureType.Referee)
        };
    }

    public override ActionType Type => ActionType.EndMatch;
    public List<SignatureContainer> Signatures { get; set; }

    /// <summary>
    /// Only the confirm time matters here. Outstanding signatures do not keep the action
    /// unfinished.
    /// </summary>
    public override bool IsWorkflowFinished => MatchConfirmEndTime != null;
}
