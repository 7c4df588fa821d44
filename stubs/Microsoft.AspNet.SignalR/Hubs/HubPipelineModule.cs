// Replacement of Microsoft.AspNet.SignalR 2's hub pipeline (not served by any registry): modules added to
// IHubPipeline wrap every incoming hub call, the first one added outermost. A module may skip the call
// (OnBeforeIncoming returns false), replace its result (OnAfterIncoming) or handle its error
// (OnIncomingError): setting ExceptionContext.Result clears the error and sends that result instead.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHubPipeline
    {
        IHubPipeline AddModule(HubPipelineModule pipelineModule);
    }

    /// <summary>
    /// Only incoming hub calls pass through modules in this stub; SignalR 2's HubPipelineModule
    /// also has overridable hooks for connecting, reconnecting, disconnecting and outgoing calls,
    /// which a module here cannot override.
    /// </summary>
    public abstract class HubPipelineModule
    {
        protected virtual bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            return true;
        }

        protected virtual object OnAfterIncoming(object result, IHubIncomingInvokerContext context)
        {
            return result;
        }

        protected virtual void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
        {
        }

        /// <summary>
        /// BuildIncoming is internal here, so a module cannot override it, where SignalR 2 makes it
        /// public and virtual.
        /// </summary>
        internal Func<IHubIncomingInvokerContext, Task<object>> BuildIncoming(Func<IHubIncomingInvokerContext, Task<object>> invoke)
        {
            return async context =>
            {
                if (!OnBeforeIncoming(context))
                {
                    return null;
                }

                try
                {
                    return OnAfterIncoming(await invoke(context), context);
                }
                catch (Exception ex)
                {
                    var exceptionContext = new ExceptionContext(ex);
                    OnIncomingError(exceptionContext, context);
                    if (exceptionContext.Error != null)
                    {
                        ExceptionDispatchInfo.Capture(exceptionContext.Error).Throw();
                    }

                    return exceptionContext.Result;
                }
            };
        }
    }

    internal sealed class HubPipeline : IHubPipeline
    {
        private readonly List<HubPipelineModule> modules = new List<HubPipelineModule>();

        public IHubPipeline AddModule(HubPipelineModule pipelineModule)
        {
            modules.Add(pipelineModule);
            return this;
        }

        public Task<object> Invoke(IHubIncomingInvokerContext context, Func<IHubIncomingInvokerContext, Task<object>> invoke)
        {
            return Enumerable.Reverse(modules).Aggregate(invoke, (inner, module) => module.BuildIncoming(inner))(context);
        }
    }

    public class ExceptionContext
    {
        private object result;

        public ExceptionContext(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; set; }

        public object Result
        {
            get => result;
            set
            {
                Error = null;
                result = value;
            }
        }
    }

    public interface IHubIncomingInvokerContext
    {
        IHub Hub { get; }

        MethodDescriptor MethodDescriptor { get; }

        IList<object> Args { get; }
    }

    internal sealed class HubIncomingInvokerContext : IHubIncomingInvokerContext
    {
        public HubIncomingInvokerContext(IHub hub, MethodDescriptor methodDescriptor, IList<object> args)
        {
            Hub = hub;
            MethodDescriptor = methodDescriptor;
            Args = args;
        }

        public IHub Hub { get; }

        public MethodDescriptor MethodDescriptor { get; }

        public IList<object> Args { get; }
    }
}
