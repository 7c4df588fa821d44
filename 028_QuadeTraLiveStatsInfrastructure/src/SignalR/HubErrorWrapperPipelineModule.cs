/*
 * Turns an exception thrown by a hub method into a failed ActionResultViewModel that carries the
 * fixture id and the exception message.
 */
namespace QuadeTra.LiveStats.Infrastructure.SignalR
{
    using System;

    using Microsoft.AspNet.SignalR.Hubs;

    using QuadeTra.LiveStats.Infrastructure.Commanding;
    using QuadeTra.Logging;

    [Obsolete("Should not be used. Hub methods should throw exception on failure.")]
    public class HubErrorWrapperPipelineModule : HubPipelineModule
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<HubErrorWrapperPipelineModule>();

        protected override void OnIncomingError(
            ExceptionContext exceptionContext,
            IHubIncomingInvokerContext invokerContext)
        {
            // With no error present there is nothing to wrap, so the context is left untouched and
            // the logged message points at module ordering.
            if (exceptionContext.Error == null)
            {
                Logger.Error("No exception available. Check the pipeline order.");
                return;
            }

            var fixtureId = invokerContext.TryResolveFixtureId();
            string errorMessage = exceptionContext.Error.Message;
            // In SignalR, assigning Result clears the error, so the client receives this object
            // instead of a failure.
            exceptionContext.Result = ActionResultViewModel.Failed(fixtureId, errorMessage);
        }
    }
}
