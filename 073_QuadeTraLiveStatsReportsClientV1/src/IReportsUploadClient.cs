/*
 * Declares the client calls for a fixture's report upload session: create a session, fetch a URL
 * to send the file to, and mark the session complete. All three take the same application, sport,
 * league and fixture route values, plus an optional correlation id.
 */
using QuadeTra.LiveStats.Reports.Contracts.V1;

namespace QuadeTra.LiveStats.Reports.Client.V1
{
    public interface IReportsUploadClient
    {
        Task<ReportsUpload> CreateUpload(int applicationId, int sportId, string league, string fixtureId,
            ReportsUploadCreateRequest request, string? correlationId = null,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Unlike CreateUpload, this call and GetUploadUrl also need the id of an existing upload
        /// session.
        /// </summary>
        Task CompleteUpload(int applicationId, int sportId, string league, 
            string fixtureId, string uploadId,
            ReportsUploadRequest request, string? correlationId = null,
            CancellationToken cancellationToken = default);
        
        Task<string> GetUploadUrl(int applicationId, int sportId, string league, 
            string fixtureId, string uploadId,
            ReportsUploadUrlRequest request, string? correlationId = null,
            CancellationToken cancellationToken = default);
    }
}
