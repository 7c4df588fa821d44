/*
 * Lets a client fetch the server's current UTC time as an invariant-culture string with seven
 * fractional digits and a Z suffix, logging it and returning it as an already completed task.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.Synchronization;

public sealed class SynchronizationHub(ILogger<SynchronizationHub> logger, TimeProvider timeProvider) : Hub<ISynchronizationHubClient>
{
	public Task<string> GetUtcTime()
	{
		var utcNow = timeProvider.GetUtcNow().UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture);
		logger.LogInformation("Time provider returned synchronized time ({utcNow}).", utcNow);
		return Task.FromResult(utcNow);
	}
}
