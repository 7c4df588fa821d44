// Replacement of the Owin package's IAppBuilder (not served by any registry). Each extension method that
// configures the app (Use<T>, UseCors, UseStaticFiles, MapSignalR, UseWebApi, UseAutofacMiddleware) adds
// its part to the ASP.NET Core host that WebApp.Start builds: services before the host is built, then
// middleware and endpoints in the order they were called.
using System;
using Microsoft.AspNetCore.Builder;

namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder ConfigureHost(Action<WebApplicationBuilder> configure);

        IAppBuilder ConfigureApp(Action<WebApplication> configure);
    }
}
