/*
 * A game action that can be tied to a video review, holding the review action's id and the review
 * outcome, both nullable.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IReviewableGameAction : IGameAction, IIdentifiable<System.Guid>
    {
        Guid? VideoReviewActionId { get; set; }
        VideoReviewOutcome? VideoReviewOutcome { get; set; }
    }
}
