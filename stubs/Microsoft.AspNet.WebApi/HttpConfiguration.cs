// Replacement of Web API 2's HttpConfiguration and dependency resolver interfaces (not served by any
// registry). Each request begins a scope of the DependencyResolver, takes its controller from that scope
// (or builds it with its parameterless constructor) and ends the scope with the request.
using System.Collections.Generic;
using System.Net.Http.Formatting;
using System.Web.Http.Dependencies;

namespace System.Web.Http
{
    public class HttpConfiguration
    {
        public IDependencyResolver DependencyResolver { get; set; }

        public MediaTypeFormatterCollection Formatters { get; } = new MediaTypeFormatterCollection();

        internal bool AttributeRoutesMapped { get; set; }
    }

    public static class HttpConfigurationExtensions
    {
        public static void MapHttpAttributeRoutes(this HttpConfiguration configuration)
        {
            configuration.AttributeRoutesMapped = true;
        }
    }
}

namespace System.Web.Http.Dependencies
{
    public interface IDependencyScope : IDisposable
    {
        object GetService(Type serviceType);

        IEnumerable<object> GetServices(Type serviceType);
    }

    public interface IDependencyResolver : IDependencyScope
    {
        IDependencyScope BeginScope();
    }
}
