/*
 * Registers three desktop services: system information, the pre-match test runner and clipboard
 * text. Each is one shared instance, resolvable through every interface it implements.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.System.Windows;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.PreMatchTests.Runners;

namespace QuadeTra.LiveStats.Basketball.Altavan.Server.DependencyRegistrations
{
    public class VariousServicesRegistrationModule : Module
    {
        /// <summary>
        /// None of these types takes configuration from the module, so the module has no
        /// constructor arguments.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<WindowsSystemInformationProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<PreMatchTestsRunner>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<ClipboardTextProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();
        }
    }
}
