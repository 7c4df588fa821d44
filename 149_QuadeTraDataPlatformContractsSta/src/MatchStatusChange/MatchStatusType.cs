/*
 * Match states such as not started, in progress, finished or cancelled; Unknown is the zero
 * default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.MatchStatusChange
{
    public enum MatchStatusType
    {
        Unknown,
        NotStarted,
        Warmup,
        InProgress,
        Finished,
        Interrupted,
        Cancelled,
        Abandoned
    }
}
