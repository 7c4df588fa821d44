// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class InjuryTime : Action
    {
        public InjuryTime(int id, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
        }

        public TimeSpan TimeAdded { get; set; }
    }
}
