// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// One entry of the action log: its id, the phase and time within the phase it happened at, and
    /// the video review that looked at it, if any.
    /// </summary>
    public abstract class Action : IAction, IIdentifiable<int>
    {
        protected Action(int id, Phase phase, TimeSpan time)
        {
            Id = id;
            Phase = phase;
            Time = time;
        }

        public int Id { get; }

        public Phase Phase { get; }

        public TimeSpan Time { get; set; }

        public Var Var { get; set; }

        /// <summary>
        /// True when a video review of this action overturned it.
        /// </summary>
        public bool IsOverturned => Var?.Outcome == VarOutcome.ActionOverturned;
    }
}
