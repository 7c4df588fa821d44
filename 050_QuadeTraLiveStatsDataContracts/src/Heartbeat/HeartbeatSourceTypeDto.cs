/*
 * Kinds of heartbeat source, numbered 0 to 2 in declared order.
 */
namespace QuadeTra.LiveStats.DataContracts.Heartbeat
{
    public enum HeartbeatSourceTypeDto
    {
        GameController,
        Clock,
        User
    }
}
