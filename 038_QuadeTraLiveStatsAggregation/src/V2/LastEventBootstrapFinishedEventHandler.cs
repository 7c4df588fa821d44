/*
 * Declares the callback signature that receives a LastEventBootstrapFinishedEventArgs and returns
 * nothing.
 */
namespace QuadeTra.LiveStats.Aggregation.V2
{
    public delegate void LastEventBootstrapFinishedEventHandler(LastEventBootstrapFinishedEventArgs args);
}
