/*
 * Registers the Web API controller types found in this assembly, so Autofac builds the controllers
 * and fills their dependencies from the container.
 */
using System.Reflection;
using Autofac;
using Autofac.Integration.WebApi;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class WebApiRegistrationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterApiControllers(Assembly.GetExecutingAssembly());

            base.Load(builder);
        }
    }
}
