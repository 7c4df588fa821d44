using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Beats.DataContracts;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// <para>
    /// Provides Heartbeat API direct access.
    /// </para>
    /// <para>
    /// In most scenarios <see cref="IHeartbeatSource"/> is preferred..
    /// </para>
    /// </summary>
    public interface IHeartbeatClient
    {
        /// <summary>
        /// Sends the heartbeat info to the Heartbeat API.
        /// </summary>
        /// <param name="heartbeat">The heartbeat info.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Awaitable task.</returns>
        Task SendHeartbeatAsync(Heartbeat heartbeat, CancellationToken cancellationToken);
    }
}
