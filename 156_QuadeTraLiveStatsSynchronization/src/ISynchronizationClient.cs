namespace QuadeTra.LiveStats.Synchronization.Client.V1
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Callers get either a parsed server time or one of the exceptions listed below. They never
    /// get a default time when parsing fails, so a missing value cannot silently skew a local clock
    /// adjusted from this result.
    /// </summary>
    public interface ISynchronizationClient
    {
        /// <summary>
        /// Gets the server's current time.
        /// </summary>
        /// <param name="correlationId">An optional correlation identifier.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Returns the time in UTC.</returns>
        /// <exception cref="System.UnauthorizedAccessException">Thrown when the authentication fails.</exception>
        /// <exception cref="QuadeTra.LiveStats.Webapi.Client.Exceptions.WebapiObjectException">Thrown if the time is not the expected format.</exception>
        /// <exception cref="QuadeTra.LiveStats.Webapi.Client.Exceptions.WebapiProblemDetailsException{TException}">Thrown when the server returns an error.</exception>
        /// <exception cref="QuadeTra.LiveStats.Webapi.Client.Exceptions.WebapiUnhandledException">Thrown when a communication error occurs and when the server returns an unsuccessful response code which does not have a related problem details exception.</exception>
        Task<DateTimeOffset> GetUtcNow(string? correlationId = null, CancellationToken cancellationToken = default);
    }
}
