/*
 * Adds a synchronous Execute that takes the message as an object.
 */
namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public interface IWeakActionSynchronous : IWeakAction
{
    void Execute(object obj);
}
