/*
 * Adds an awaitable Execute that takes the message as an object.
 */
namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public interface IWeakActionAsync : IWeakAction
{
    Task Execute(object obj);
}
