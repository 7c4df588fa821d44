/*
 * Reuses the shared local storage registrations and supplies only the desktop's EULA service. The
 * EULA text comes from the app's embedded resources. Its acceptance state is kept in the
 * application settings repository.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Eula;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Properties;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The shared local store, with the desktop's EULA service.
    /// </summary>
    public class LocalStorageRegistrationModule : Basketball.Infrastructure.DependencyRegistrations.LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Called by the base module with the resolving context, which is used to get the settings
        /// repository.
        /// </summary>
        protected override Basketball.Eula.Eula CreateEulaService(IComponentContext context)
        {
            return new Basketball.Eula.Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Resources.ALTAVELEula,
                () => System.Windows.Application.Current.Dispatcher.Invoke(()=> System.Windows.Application.Current.Shutdown(1))
            );
        }
    }
}
