// Replacement of Microsoft.AspNet.SignalR 2's typed hub clients (not served by any registry):
// IHubConnectionContext<T> and IHubCallerConnectionContext<T>. Each member gives a T whose methods send
// that method's name and arguments through ASP.NET Core's IClientProxy to the chosen connections. With no
// host running there are no connections and nothing is sent.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHubConnectionContext<T>
    {
        T All { get; }

        T Clients(IList<string> connectionIds);
    }

    public interface IHubCallerConnectionContext<T> : IHubConnectionContext<T>
    {
        T Caller { get; }
    }

    internal sealed class HubConnectionContext<T> : IHubCallerConnectionContext<T> where T : class
    {
        private readonly IHubClients<IClientProxy> clients;

        public HubConnectionContext(IHubClients<IClientProxy> clients)
        {
            this.clients = clients;
        }

        public T All => ClientProxy<T>.For(clients?.All);

        public T Caller => ClientProxy<T>.For(((IHubCallerClients<IClientProxy>)clients).Caller);

        public T Clients(IList<string> connectionIds) => ClientProxy<T>.For(clients?.Clients(connectionIds.ToList()));
    }

    internal class ClientProxy<T> : DispatchProxy where T : class
    {
        private IClientProxy target;

        internal static T For(IClientProxy target)
        {
            var proxy = Create<T, ClientProxy<T>>();
            ((ClientProxy<T>)(object)proxy).target = target;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var sent = target == null ? Task.CompletedTask : target.SendCoreAsync(targetMethod.Name, args ?? new object[0]);
            return targetMethod.ReturnType == typeof(void) ? null : sent;
        }
    }
}
