/*
 * Asynchronously yields client credentials, which may be null, so callers must check the result.
 */
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

public interface IClientCredentialsProvider
{
    Task<ClientCredentials?> GetClientCredentialsAsync();
}
