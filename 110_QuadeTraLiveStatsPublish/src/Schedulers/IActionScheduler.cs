/*
 * Handle to a pending scheduled action; cancelling it is the only operation.
 */
namespace QuadeTra.LiveStats.Publish.Schedulers;

public interface IActionScheduler
{
    void Cancel();
}
