/*
 * Declares the callback signature that receives a BootstrappingStatusEventArgs and returns
 * nothing.
 */
namespace QuadeTra.LiveStats.Aggregation
{
    public delegate void BootstrappingStatusEventHandler(BootstrappingStatusEventArgs args);
}
