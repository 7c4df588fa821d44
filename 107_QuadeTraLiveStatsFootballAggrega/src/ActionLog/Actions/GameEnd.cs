// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class GameEnd : Action, IPhaseAction
    {
        public GameEnd(int id, Phase phase, TimeSpan time, DateTime actualTimeUtc)
            : base(id, phase, time)
        {
            ActualTimeUtc = actualTimeUtc;
        }

        public DateTime ActualTimeUtc { get; }
    }
}
