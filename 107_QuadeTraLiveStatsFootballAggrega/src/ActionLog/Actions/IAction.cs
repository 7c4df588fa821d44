// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public interface IAction
    {
        int Id { get; }

        Phase Phase { get; }

        TimeSpan Time { get; }
    }
}
