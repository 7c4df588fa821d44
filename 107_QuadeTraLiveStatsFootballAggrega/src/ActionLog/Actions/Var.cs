// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// A video assistant referee review, linked both ways with the action under review.
    /// </summary>
    public sealed class Var : Action, ICausing
    {
        public Var(int id, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
        }

        public int? ActionUnderReviewId { get; set; }

        public VarOutcome? Outcome { get; set; }

        public VarReason? Reason { get; set; }

        public TeamId TeamId { get; set; }
    }
}
