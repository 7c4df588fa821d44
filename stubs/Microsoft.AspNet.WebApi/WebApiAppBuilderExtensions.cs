// Replacement of Web API 2's UseWebApi (Microsoft.AspNet.WebApi.Owin, not served by any registry): the
// ApiControllers of the loaded assemblies run as ASP.NET Core MVC controllers on their attribute routes,
// taken from the configuration's DependencyResolver, with results written as JSON by Json.NET.
using System;
using System.Linq;
using System.Web.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Extensions.DependencyInjection;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration)
        {
            return builder
                .ConfigureHost(host =>
                {
                    host.Services.AddSingleton<IControllerActivator>(new DependencyScopeControllerActivator(configuration));
                    // Without the string formatter a string result is written as a JSON string, as
                    // Web API's JSON formatter writes it, not as plain text.
                    host.Services.AddControllers(options => options.OutputFormatters.RemoveType<StringOutputFormatter>())
                        .ConfigureApplicationPartManager(parts =>
                        {
                            parts.ApplicationParts.Clear();
                            var webApi = typeof(ApiController).Assembly.GetName().Name;
                            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()
                                         .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == webApi)))
                            {
                                parts.ApplicationParts.Add(new AssemblyPart(assembly));
                            }
                        })
                        .AddNewtonsoftJson(options =>
                        {
                            // Only the contract resolver and type name handling are copied; other
                            // Json.NET settings given to the Web API formatter have no effect
                            // here.
                            var settings = configuration.Formatters.JsonFormatter.SerializerSettings;
                            options.SerializerSettings.ContractResolver = settings.ContractResolver;
                            options.SerializerSettings.TypeNameHandling = settings.TypeNameHandling;
                        });
                })
                .ConfigureApp(app =>
                {
                    if (configuration.AttributeRoutesMapped)
                    {
                        app.MapControllers();
                    }
                });
        }

        private sealed class DependencyScopeControllerActivator : IControllerActivator
        {
            private readonly HttpConfiguration configuration;

            public DependencyScopeControllerActivator(HttpConfiguration configuration)
            {
                this.configuration = configuration;
            }

            public object Create(ControllerContext context)
            {
                var controllerType = context.ActionDescriptor.ControllerTypeInfo.AsType();
                var scope = configuration.DependencyResolver?.BeginScope();
                if (scope != null)
                {
                    context.HttpContext.Response.RegisterForDispose(scope);
                }

                return scope?.GetService(controllerType) ?? Activator.CreateInstance(controllerType);
            }

            public void Release(ControllerContext context, object controller)
            {
            }
        }
    }
}
