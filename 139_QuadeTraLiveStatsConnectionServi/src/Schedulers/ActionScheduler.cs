/*
 * Runs an action once on a background task, after an optional wait until a UTC time and then a
 * wait until a condition holds, rechecked every 30 seconds. The factory chooses whether the time
 * wait applies. Cancelling during either wait ends the task without running the action.
 */
namespace QuadeTra.LiveStats.Connection.Services.Schedulers;

public interface IActionScheduler
{
    void Cancel();
}

public interface IActionSchedulerFactory
{
    // For polling before specific timestamp condition
    IActionScheduler Create(Action action, DateTime initTime, Func<bool> condition);
    
    // For polling periodic event
    IActionScheduler Create(Action action, Func<bool> condition);
}

public sealed class ActionSchedulerFactory(TimeProvider timeProvider) : IActionSchedulerFactory
{
    public IActionScheduler Create(Action action, DateTime initTime, Func<bool> condition) =>
        new ActionScheduler(timeProvider, action, initTime, condition);

    public IActionScheduler Create(Action action, Func<bool> condition) => 
        new ActionScheduler(action, condition);
}

public sealed class ActionScheduler : IActionScheduler
{
    private static readonly TimeSpan _periodicInitDelayTime = TimeSpan.FromSeconds(60);
    private static readonly TimeSpan _periodicConditionDelayTime = TimeSpan.FromSeconds(30);
    private readonly Task _task;
    private readonly CancellationTokenSource _cts;
    
    public ActionScheduler(TimeProvider timeProvider, Action action, DateTime initTime, Func<bool> condition)
        : this(timeProvider, action, condition, initTime)
    {
        
    }
    /// <summary>
    /// Passing a null time provider is harmless here because initTime stays null, so the provider
    /// is never read.
    /// </summary>
    public ActionScheduler(Action action, Func<bool> condition)
        : this(null, action, condition)
    {

    }
    
    private ActionScheduler(TimeProvider timeProvider, Action action, Func<bool> condition, DateTime? initTime = null)
    {
        _cts = new CancellationTokenSource();
        _task = Task.Run(async () =>
        {
            if (initTime.HasValue)
            {
                while (true)
                {
                    // DateTime subtraction ignores Kind, so initTime is taken as UTC.
                    var delta = initTime.Value - timeProvider.GetUtcNow().UtcDateTime;
                    if (delta <= TimeSpan.Zero)
                    {
                        break;
                    }
                    // Waits at most 60 seconds before rereading the clock; a target 150 seconds
                    // ahead waits 60, 60, then 30.
                    await Task.Delay(delta > _periodicInitDelayTime ? _periodicInitDelayTime : delta, _cts.Token);
                }
            }
            
            // The condition is checked before the first delay, so an already true condition runs
            // the action at once.
            while (!condition())
            {
                await Task.Delay(_periodicConditionDelayTime, _cts.Token);
            }
            
            action();
        }, _cts.Token);
    }

    /// <summary>
    /// Cancel stops pending delays only and does not interrupt an action that is already running.
    /// </summary>
    public void Cancel() => _cts.Cancel();
}
