/*
 * Wires health checks into an application. AddHealthChecks builds one context, lets the caller
 * register checks on it and stores it as a singleton. UseHealthCheck adds the middleware for the
 * given path, and the middleware takes that singleton as its context.
 */
using Dradenix.AspNetCore.HealthCheck;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Dradenix.AspNetCore.HealthCheck
{
    public static class StartupExtentions
    {
        public static IApplicationBuilder UseHealthCheck(this IApplicationBuilder app, string endPoint)
        {
            if (app == null)
            {
                throw new ArgumentNullException(nameof(app));
            }

            PathString endPointPath = new PathString(endPoint);

            // The path fills the extra constructor parameter, while next and the context come from
            // the pipeline and the service container.
            app.UseMiddleware<HealthCheckMiddleware>(endPointPath);
            return app;
        }
        
        public static IServiceCollection AddHealthChecks(this IServiceCollection services, Action<HealthCheckContext> checksList)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            var checkContext = new HealthCheckContext();
            checksList(checkContext);
            services.AddSingleton(checkContext);

            return services;
        }
    }
}
