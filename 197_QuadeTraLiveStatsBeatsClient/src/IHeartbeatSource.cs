using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Beats.DataContracts;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// <para>
    /// Essentially just emits <see cref="Heartbeat"/> objects to the Heartbeat API service.
    /// </para>
    /// <para>
    /// Represents a single data provider or compute instance and indentified by <see cref="NodeType"/> and <see cref="Id"/>.
    /// </para>
    /// </summary>
    public interface IHeartbeatSource
    {
        /// <summary>
        /// Gets the source node type.
        /// </summary>
        NodeType NodeType { get; }

        /// <summary>
        /// Gets the source ID.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets emit period.
        /// </summary>
        TimeSpan Period { get; }

        /// <summary>
        /// Gets the expiration time.
        /// </summary>
        TimeSpan Expiration { get; }

        /// <summary>
        /// <para>
        /// Starts sending heartbeat periodically on the fixture.
        /// </para>
        /// <para>
        /// Does nothing if the source is already sending heartbeat on that fixture.
        /// </para>
        /// </summary>
        /// <param name="fixtureId">Fixture ID.</param>
        void StartPulse(string fixtureId);

        /// <summary>
        /// <para>
        /// Stops sending heartbeat on a specific fixture.
        /// </para>
        /// <para>
        /// Does nothing if the beating on that fixture wasn't started.
        /// </para>
        /// </summary>
        /// <param name="fixtureId">Fixture ID.</param>
        /// <returns>Awaitable task.</returns>
        Task StopPulseAsync(string fixtureId);
    }
}
