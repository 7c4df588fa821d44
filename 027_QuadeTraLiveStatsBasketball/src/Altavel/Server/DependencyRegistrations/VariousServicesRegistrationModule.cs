/*
 * Registers three Windows-side helpers: system information, the pre-match tests runner and
 * clipboard text.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Configuration.System.Windows;
using QuadeTra.LiveStats.PreMatchTests.Runners;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations
{
    public class VariousServicesRegistrationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Each type is a SingleInstance registration under all its interfaces, so every
            // consumer of any of those interfaces shares one object per container.
            builder.RegisterType<WindowsSystemInformationProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PreMatchTestsRunner>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ClipboardTextProvider>().AsImplementedInterfaces().SingleInstance();
        }
    }
}
