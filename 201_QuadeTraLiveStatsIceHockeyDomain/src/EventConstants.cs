/*
 * Holds the DataContract namespace string shared by these event types.
 */
namespace QuadeTra.LiveStats.IceHockey.Domain.Events
{
    internal static class EventConstants
    {
        public const string EventNamespace = "IceHockey.Events";
    }
}
