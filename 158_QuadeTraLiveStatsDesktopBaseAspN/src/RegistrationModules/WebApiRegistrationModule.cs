/*
 * An Autofac module that registers every Web API controller found in the assembly containing this
 * code, not in the calling application's assembly.
 */
using System.Reflection;
using Autofac;
using Autofac.Integration.WebApi;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.RegistrationModules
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
