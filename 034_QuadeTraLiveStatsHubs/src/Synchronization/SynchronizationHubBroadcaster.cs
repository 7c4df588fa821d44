/*
 * Pushes the synchronized time to all SynchronizationHub clients whenever the synchronized time
 * provider raises OffsetUpdated. The constructor subscribes and Dispose unsubscribes, so the
 * instance keeps receiving updates, and stays referenced by the provider, until it is disposed.
 */
using System;
using System.Globalization;
using QuadeTra.LiveStats.Synchronization.Time;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.Synchronization;

public sealed class SynchronizationHubBroadcaster
	: HubBroadcaster<SynchronizationHub, ISynchronizationHubClient>, ISynchronizationHubClientNotifier, IDisposable
{
	private readonly ILogger<SynchronizationHubBroadcaster> _logger;
	private readonly ISynchronizedTimeProvider _synchronizedTimeProvider;

	public SynchronizationHubBroadcaster(
		IHubContext<SynchronizationHub, ISynchronizationHubClient> context,
		ILogger<SynchronizationHubBroadcaster> logger,
		ISynchronizedTimeProvider synchronizedTimeProvider
	)
		: base(context)
	{
		_logger = logger;
		_synchronizedTimeProvider = synchronizedTimeProvider;
		_synchronizedTimeProvider.OffsetUpdated += SynchronizedTimeProviderOnOffsetUpdated;
	}

	private void SynchronizedTimeProviderOnOffsetUpdated(object? sender, DateTimeOffset e)
	{
		// Uses the same format string as SynchronizationHub.GetUtcTime, so pushed and fetched
		// times share one textual form on the client.
		var utcNow = e.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture);
		_logger.LogInformation("Time provider pushed synchronized time ({utcNow}).", utcNow);
		// Not awaited, so the event handler returns before clients have been reached.
		CallOnClients(c => c.OnDateTimeUtcNowUpdated(utcNow));
	}

	public void Dispose()
	{
		_synchronizedTimeProvider.OffsetUpdated -= SynchronizedTimeProviderOnOffsetUpdated;
	}
}
