/*
 * Declares the callback signature that receives a BootstrappingCompleteEventArgs and returns
 * nothing.
 */
namespace QuadeTra.LiveStats.Aggregation
{
    public delegate void BootstrappingCompleteEventHandler(BootstrappingCompleteEventArgs args);
}
