/*
 * Defines a prematch provider that fetches data for a stream key and correlation id, and builds
 * training data from a game name.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Basketball.Prematch.Models;

namespace QuadeTra.LiveStats.Basketball.Prematch;

public interface IPrematchService : IPrematchProvider
{
    Task<PrematchData?> GetDataAsync(string streamKey, string correlationId, CancellationToken cancellationToken);

    PrematchData GetTrainingData(string gameName);
}
