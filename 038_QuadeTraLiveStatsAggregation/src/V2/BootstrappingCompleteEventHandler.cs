/*
 * Declares the callback signature that receives a BootstrappingCompleteEventArgs and returns
 * nothing.
 */
namespace QuadeTra.LiveStats.Aggregation.V2
{
    public delegate void BootstrappingCompleteEventHandler(BootstrappingCompleteEventArgs args);
}
