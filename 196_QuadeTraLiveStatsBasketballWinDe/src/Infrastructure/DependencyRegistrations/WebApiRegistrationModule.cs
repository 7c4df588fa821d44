/*
 * Registers every Web API controller found in the currently executing assembly with Autofac when
 * this module loads.
 */
using System.Reflection;
using Autofac;
using Autofac.Integration.WebApi;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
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
