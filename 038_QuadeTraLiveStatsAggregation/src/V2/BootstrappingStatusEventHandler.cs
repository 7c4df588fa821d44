/*
 * Declares the callback signature that receives a BootstrappingStatusEventArgs and returns
 * nothing.
 */
namespace QuadeTra.LiveStats.Aggregation.V2
{
    public delegate void BootstrappingStatusEventHandler(BootstrappingStatusEventArgs args);
}
