// Replacement of Microsoft.Owin.Hosting's WebApp (not served by any registry): Start runs an ASP.NET Core
// host on Kestrel at the options' URLs, configured by the startup delegate through IAppBuilder, and
// returns it as an IDisposable that stops it.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start(StartOptions options, Action<IAppBuilder> startup)
        {
            var appBuilder = new AppBuilder();
            startup(appBuilder);

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            // With only a Port set, the host listens on localhost alone, where Katana's
            // StartOptions with a Port listened on every host name of the machine.
            var urls = options.Urls.Count > 0 ? options.Urls : new List<string> { $"http://localhost:{options.Port}/" };
            builder.WebHost.UseUrls(urls.ToArray());
            appBuilder.HostActions.ForEach(configure => configure(builder));

            var app = builder.Build();
            appBuilder.AppActions.ForEach(configure => configure(app));
            app.Start();
            return new RunningApp(app);
        }

        private sealed class AppBuilder : IAppBuilder
        {
            public List<Action<WebApplicationBuilder>> HostActions { get; } = new List<Action<WebApplicationBuilder>>();

            public List<Action<WebApplication>> AppActions { get; } = new List<Action<WebApplication>>();

            public IAppBuilder ConfigureHost(Action<WebApplicationBuilder> configure)
            {
                HostActions.Add(configure);
                return this;
            }

            public IAppBuilder ConfigureApp(Action<WebApplication> configure)
            {
                AppActions.Add(configure);
                return this;
            }
        }

        private sealed class RunningApp : IDisposable
        {
            private readonly WebApplication app;

            public RunningApp(WebApplication app)
            {
                this.app = app;
            }

            public void Dispose()
            {
                app.StopAsync().GetAwaiter().GetResult();
                ((IDisposable)app).Dispose();
            }
        }
    }
}
