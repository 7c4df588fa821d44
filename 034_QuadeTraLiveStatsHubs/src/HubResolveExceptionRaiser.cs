/*
 * Hooks an Autofac container so that, for each resolve operation, an exception reported when an
 * operation ends is thrown again from inside the CurrentOperationEnding handler.
 */
using Autofac;

namespace QuadeTra.LiveStats.Hubs;

public static class HubResolveExceptionRaiser
{
	public static void EnableSignalRHubActivationExceptions(IContainer container)
	{
		container.ResolveOperationBeginning += ContainerOnResolveOperationBeginning;
	}

	private static void ContainerOnResolveOperationBeginning(object? sender, Autofac.Core.Resolving.ResolveOperationBeginningEventArgs e)
	{
		e.ResolveOperation.CurrentOperationEnding += (_, eventArgs) =>
		{
			if (eventArgs.Exception != null)
			{
				throw eventArgs.Exception;
			}
		};
	}
}
