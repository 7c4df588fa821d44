using System;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// EventArgs for bootstrapping status events e.g. started, finished.
    /// </summary>
    public class BootstrappingStatusEventArgs : EventArgs
    {
        /// <summary>
        /// FixtureId of the fixture.
        /// </summary>
        public string FixtureId { get; }

        /// <summary>
        /// The correlation ID.
        /// </summary>
        public Guid CorrelationId { get; }

        /// <summary>
        /// Shared base for started, finished and complete notifications; the correlation id ties
        /// all of them to one bootstrap run.
        /// </summary>
        public BootstrappingStatusEventArgs(string fixtureId, Guid correlationId)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
        }
    }
}
