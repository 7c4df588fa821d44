namespace QuadeTra.LiveStats.Infrastructure.SignalR
{
    using System;

    using Microsoft.AspNet.SignalR.Hubs;

    public static class HubIncomingInvokerContextExtensions
    {
        /// <summary>
        /// The fixture id of a hub call is the argument given for the hub method's "fixtureId"
        /// parameter; a call of a method without one yields null.
        /// </summary>
        public static string TryResolveFixtureId(this IHubIncomingInvokerContext context)
        {
            var parameters = context.MethodDescriptor.Parameters;
            for (var i = 0; i < parameters.Count && i < context.Args.Count; i++)
            {
                if (string.Equals(parameters[i].Name, "fixtureId", StringComparison.OrdinalIgnoreCase))
                {
                    return context.Args[i] as string;
                }
            }

            return null;
        }
    }
}
