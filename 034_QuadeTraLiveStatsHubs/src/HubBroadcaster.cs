/*
 * Base for classes that push a call to every connected client of a typed SignalR hub through its
 * hub context. Subclasses pass a lambda to CallOnClients, which selects Clients.All and runs the
 * lambda, ignoring ObjectDisposedException.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs;

public abstract class HubBroadcaster<THub, THubClient>(IHubContext<THub, THubClient> context)
	where THub : Hub<THubClient>
	where THubClient : class
{
	protected IHubContext<THub, THubClient> Context { get; } = context;

	protected Task CallOnClients(Func<THubClient, Task> action)
	{
		THubClient ClientsProvider() => Context.Clients.All;
		return DoCallOnClients(ClientsProvider, action);
	}

	private static async Task DoCallOnClients(Func<THubClient> clientsProvider, Func<THubClient, Task> action)
	{
		try
		{
			// Getting the proxy inside the try means an ObjectDisposedException raised while
			// resolving Clients.All is caught too, not only one from the call itself.
			var c = clientsProvider();
			await action(c);
		}
		// Just ignore the call - the client already knows the app has shut down.
		#pragma warning disable S2737 // Rethrow
		catch (ObjectDisposedException)
		{
		}
		#pragma warning restore S2737
	}
}
