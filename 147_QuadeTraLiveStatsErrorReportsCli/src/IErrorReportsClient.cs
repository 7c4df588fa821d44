/*
 * Declares the three upload-session operations that ErrorReportsClient implements, each addressed
 * by sport, league and fixture, with an optional correlation id and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ErrorReports.Contracts.V1;

namespace QuadeTra.LiveStats.ErrorReports.Client.V1
{
    public interface IErrorReportsClient
    {
        Task<ErrorReportsUpload> CreateUpload(int sportId, string league, string fixtureId, string correlationId = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// In the implementation, uploadId is appended to the fixture's uploadsession path to pick
        /// the session.
        /// </summary>
        Task CompleteUpload(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadRequest request, string correlationId = null, CancellationToken cancellationToken = default);
        Task<string> GetUploadUrl(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadUrlRequest request, string correlationId = null, CancellationToken cancellationToken = default);
    }
}
