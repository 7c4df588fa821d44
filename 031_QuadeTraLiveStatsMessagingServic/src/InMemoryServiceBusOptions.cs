/*
 * Immutable setting for the default RPC request timeout. Default is built from 1.Minutes(), and
 * WithDefaultReguestTimeout returns a new instance without changing the one it is called on.
 */
using System;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
	public sealed class InMemoryServiceBusOptions
	{
		public static readonly InMemoryServiceBusOptions Default = new InMemoryServiceBusOptions(1.Minutes());
		
		public TimeSpan DefaultRequestTimeout { get; }

		private InMemoryServiceBusOptions(TimeSpan defaultRequestTimeout)
		{
			DefaultRequestTimeout = defaultRequestTimeout;
		}

		public InMemoryServiceBusOptions WithDefaultReguestTimeout(TimeSpan timeout)
		{
			// Zero passes this check, and only negative spans are rejected.
			if (timeout < TimeSpan.Zero) throw new ArgumentOutOfRangeException(nameof(timeout), "Timeout value must be non-negative.");

			return new InMemoryServiceBusOptions(timeout);
		}
	}
}
