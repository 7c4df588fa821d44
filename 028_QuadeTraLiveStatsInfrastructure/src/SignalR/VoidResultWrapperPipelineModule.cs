/*
 * Replaces the empty result of hub methods declared void or returning a non-generic Task with a
 * successful ActionResultViewModel, so such calls answer the client with a result object.
 */
namespace QuadeTra.LiveStats.Infrastructure.SignalR
{
    using System;
    using System.Threading.Tasks;

    using Microsoft.AspNet.SignalR.Hubs;

    using QuadeTra.LiveStats.Infrastructure.Commanding;
    using QuadeTra.Logging;

    [Obsolete("Should not be used. Hub methods should throw exception on failure.")]
    public class VoidResultWrapperPipelineModule : HubPipelineModule
    {
        protected override object OnAfterIncoming(object result, IHubIncomingInvokerContext context)
        {
            // Task<T> does not equal typeof(Task), so methods that return a value keep their own
            // result.
            if (context.MethodDescriptor.ReturnType == typeof(void)
                || context.MethodDescriptor.ReturnType == typeof(Task))
            {
                result = ActionResultViewModel.Success(context.TryResolveFixtureId());
            }

            return base.OnAfterIncoming(result, context);
        }
    }
}
