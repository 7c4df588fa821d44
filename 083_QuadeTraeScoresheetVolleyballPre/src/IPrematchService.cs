using QuadeTra.eScoresheet.Volleyball.Prematch.Models;

namespace QuadeTra.eScoresheet.Volleyball.Prematch;

/// <summary>
/// streamKey selects the match whose teams and fixture details are loaded; correlationId is passed
/// through alongside it, and the token cancels the fetch.
/// </summary>
public interface IPrematchService
{
    /// <summary>
    /// Gets match data from a stream key
    /// </summary>
    Task<PrematchData> GetDataAsync(string streamKey, string correlationId, CancellationToken cancellationToken);
}
