// Replacement of Autofac.Owin's UseAutofacMiddleware (not served by any registry): the ASP.NET Core host
// resolves its services, hubs and controllers from a child lifetime scope of the given scope, with one
// further scope per request.
using Autofac;
using Autofac.Extensions.DependencyInjection;

namespace Owin
{
    public static class AutofacAppBuilderExtensions
    {
        public static IAppBuilder UseAutofacMiddleware(this IAppBuilder app, ILifetimeScope container)
        {
            return app.ConfigureHost(host => host.Host.UseServiceProviderFactory(new AutofacChildLifetimeScopeServiceProviderFactory(container)));
        }
    }
}
