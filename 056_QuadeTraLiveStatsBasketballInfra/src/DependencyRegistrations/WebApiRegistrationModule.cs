/*
 * Registers every Web API controller found in the assembly that contains this module.
 */
using System.Reflection;

using Autofac;

using Autofac.Integration.WebApi;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Controllers in other assemblies are not picked up by this scan.
    /// </summary>
    internal class WebApiRegistrationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Register API controllers
            builder.RegisterApiControllers(Assembly.GetExecutingAssembly());

            base.Load(builder);
        }
    }
}
