/*
 * Puts the chosen environment value and the running WPF application object into the container.
 */
using System.Windows;
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class LiveStatsEnvironmentRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment environment;

        public LiveStatsEnvironmentRegistrationModule(LiveStatsEnvironment environment)
        {
            this.environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(environment).AsSelf();

            // Application.Current is read when the module loads, so it must be set, and its
            // runtime class must implement ILiveStatsEnvironmentSwitcher.
            builder.RegisterInstance(Application.Current)
                .As<ILiveStatsEnvironmentSwitcher>();

            base.Load(builder);
        }
    }
}
