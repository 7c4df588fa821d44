/*
 * Registers three services with the Autofac container: a Windows system information provider, a
 * pre-match tests runner and a clipboard text provider, each exposed under its implemented
 * interfaces.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.System.Windows;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class VariousServicesRegistrationModule : global::Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance makes every resolve of these interfaces return one shared object for
            // the container's lifetime, so these services must tolerate shared use.
            builder.RegisterType<WindowsSystemInformationProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PreMatchTestsRunner>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ClipboardTextProvider>().AsImplementedInterfaces().SingleInstance();
        }
    }
}
