/*
 * Records a review of a play, with an optional decision, a reason text and a message kept for
 * overturned plays.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class ReviewAction : PlayGameAction
    {
        public ReviewAction(Guid id, Guid driveId, Guid playId) : base(id, driveId, playId){}

        public override ActionType Type => ActionType.Review;
        public ReviewDecision? Decision { get; set; }
        public string Reason { get; set; }
        public string OverturnedPlayByPlayMessage { get; set; }
    }
}
