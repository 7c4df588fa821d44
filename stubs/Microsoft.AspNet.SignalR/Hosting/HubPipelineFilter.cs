// Part of the replacement of Microsoft.AspNet.SignalR 2 (not served by any registry): runs the hub
// pipeline modules of the resolver's IHubPipeline around every call of a SignalR 2 hub, as an ASP.NET Core
// hub filter. Calls of ASP.NET Core hubs pass through untouched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace Microsoft.AspNet.SignalR.Hosting
{
    internal sealed class HubPipelineFilter : IHubFilter
    {
        private readonly HubPipeline pipeline;

        public HubPipelineFilter(HubPipeline pipeline)
        {
            this.pipeline = pipeline;
        }

        public async ValueTask<object> InvokeMethodAsync(HubInvocationContext invocationContext, Func<HubInvocationContext, ValueTask<object>> next)
        {
            if (!(invocationContext.Hub is HubBridge bridge))
            {
                return await next(invocationContext);
            }

            var context = new HubIncomingInvokerContext(
                bridge.Hub,
                bridge.Describe(invocationContext.HubMethodName),
                invocationContext.HubMethodArguments as IList<object> ?? invocationContext.HubMethodArguments.ToList());
            return await pipeline.Invoke(context, _ => next(invocationContext).AsTask());
        }
    }
}
