/*
 * Dispatches messages to asynchronous handlers stored by message type, each tied weakly to a
 * recipient and carrying a filter and priority. Register and Unregister edit the inherited
 * WeakActionsCollection. SendAsync gathers the handlers for every type that GetSuperTypes yields
 * for the message's runtime type, then awaits them one by one.
 */
namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public sealed class DispatcherAsync : DispatcherBase<IWeakActionAsync>
{
    public const int DefaultPriority = 0;

    public DispatcherAsync()
    {
        ImplicitPriority = DefaultPriority;
    }

    public void Register<TEvent>(object recipient, Func<TEvent, Task> action) =>
        Register(recipient, action, x => true);

    public void Register<TEvent>(object recipient, Func<TEvent, Task> action, int priority) =>
        Register(recipient, action, x => true, priority);

    public void Register<TEvent>(object recipient, Func<TEvent, Task> action, Func<TEvent, bool> filter)
    {
        // Uses ImplicitPriority as it reads now, which is 0 unless SetDefaultPriority changed it.
        // A later change leaves this handler's priority alone.
        var weakAction = new WeakActionAsync<TEvent>(recipient, filter, action, ImplicitPriority);
        WeakActionsDictionary.Add<TEvent>(weakAction);
    }

    public void Register<TEvent>(object recipient, Func<TEvent, Task> action, Func<TEvent, bool> filter, int priority)
    {
        var weakAction = new WeakActionAsync<TEvent>(recipient, filter, action, priority);
        WeakActionsDictionary.Add<TEvent>(weakAction);
    }

    public void Unregister(object recipient) => WeakActionsDictionary.RemoveRecipient(recipient);

    public void Unregister<TEvent>(object recipient, Func<TEvent, Task> action) =>
        WeakActionsDictionary.RemoveRecipientCallback<TEvent>(recipient, action);

    public async Task SendAsync<TEvent>(object sender, IEnumerable<TEvent> messages)
    {
        foreach (var message in messages)
        {
            await SendAsync(sender, message);
        }
    }

    public async Task SendAsync<TEvent>(object sender, TEvent message)
    {
        var type = message!.GetType();
        Logger.Debug("Sender: {0}, Message: {1}", sender, message);
        
        // Aggregate runs at once and GetValue copies each set, so a handler that registers or
        // unregisters during this send affects only later sends. OrderBy runs lower priorities
        // first, so -5 runs before 0.
        var types = GetSuperTypes(type)
            .Aggregate(Enumerable.Empty<IWeakActionAsync>(), (accumulator, type) =>
                accumulator.Concat(WeakActionsDictionary.GetValue(type)))
            .OrderBy(action => action.Priority);

        foreach (var weakAction in types)
        {
            // ShouldBeExecuted is true for actions to skip, so only handlers whose recipient is
            // still alive and whose filter accepts the message are awaited.
            if (!ShouldBeExecuted(weakAction, message))
            {
                await weakAction.Execute(message!);
            }
        }
    }
}
