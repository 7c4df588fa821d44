// Replacement of Autofac.WebApi2 (not served by any registry): each request's scope is a lifetime scope
// tagged as a request scope, so controllers registered per request live for one request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dependencies;
using Autofac.Builder;
using Autofac.Core.Lifetime;
using Autofac.Features.Scanning;

namespace Autofac.Integration.WebApi
{
    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope container;

        public AutofacWebApiDependencyResolver(ILifetimeScope container)
        {
            this.container = container;
        }

        public object GetService(Type serviceType) => container.ResolveOptional(serviceType);

        public IEnumerable<object> GetServices(Type serviceType) =>
            (IEnumerable<object>)container.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));

        public IDependencyScope BeginScope() =>
            new AutofacWebApiDependencyResolver(container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag));

        public void Dispose()
        {
            if (container.Tag == MatchingScopeLifetimeTags.RequestLifetimeScopeTag)
            {
                container.Dispose();
            }
        }
    }

    public static class RegistrationExtensions
    {
        public static IRegistrationBuilder<object, ScanningActivatorData, DynamicRegistrationStyle> RegisterApiControllers(
            this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            // Only types that derive from ApiController are taken here, while Autofac.WebApi2
            // takes any IHttpController whose name ends in Controller.
            return builder.RegisterAssemblyTypes(controllerAssemblies)
                .Where(type => typeof(ApiController).IsAssignableFrom(type) && type.Name.EndsWith("Controller", StringComparison.Ordinal))
                .InstancePerRequest();
        }
    }
}
