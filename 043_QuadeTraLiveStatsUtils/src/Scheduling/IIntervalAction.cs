using System;

namespace QuadeTra.LiveStats.Utils.Scheduling
{
    /// <summary>
    /// Disposing is expected to stop further runs of the job.
    /// </summary>
    public interface IIntervalAction : IDisposable
    {
        /// <summary>
        /// Start Running the job
        /// </summary>
        void Start();

        /// <summary>
        /// Run the job immediately
        /// </summary>
        void StartImmediate();

        /// <summary>
        /// Calls Cancel on the underlying cancellationToken;
        /// </summary>
        void Cancel();
    }
}
