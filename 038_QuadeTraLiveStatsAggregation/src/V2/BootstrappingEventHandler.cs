/*
 * Declares the callback signature that receives a BootstrappingEventArgs and returns nothing.
 */
namespace QuadeTra.LiveStats.Aggregation.V2
{
    public delegate void BootstrappingEventHandler(BootstrappingEventArgs args);
}
