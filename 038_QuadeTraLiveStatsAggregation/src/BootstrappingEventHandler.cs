/*
 * Declares the callback signature that receives a BootstrappingEventArgs and returns nothing.
 */
namespace QuadeTra.LiveStats.Aggregation
{
    public delegate void BootstrappingEventHandler(BootstrappingEventArgs args);
}
