/*
 * Plain data holder for a chosen port, if any, and the ports that failed.
 */
namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    public sealed class LiveStreamStatus
    {
        public int? Port { get; set; }

        public int[] FailedPorts { get; set; }
    }
}
