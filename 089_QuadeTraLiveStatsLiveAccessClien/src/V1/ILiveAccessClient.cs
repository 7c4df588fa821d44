using QuadeTra.LiveStats.LiveAccess.Contracts.V1;

namespace QuadeTra.LiveStats.LiveAccess.Client.V1;

/// <summary> Live Access API Client Interface </summary>
public interface ILiveAccessClient
{
    /// <summary> Get live access for a fixture </summary>
    /// <typeparam name="TLiveAccessDto">Response Model Type</typeparam>
    /// <param name="request">Live Access Request</param>
    /// <param name="correlationId">(Optional) Correlation ID</param>
    /// <returns></returns>
    Task<TLiveAccessDto> GetLiveAccess<TLiveAccessDto>(LiveAccessRequest request, string? correlationId = null) where TLiveAccessDto : class;
}
