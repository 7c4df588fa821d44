using System.Windows;
using Autofac;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;

using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using IEventStore = QuadeTra.LiveStats.Domain.IEventStore;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using IServiceBus = QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The shared local store, whose game data manager uses the stores registered under
    /// InfrastructureRegistrationModule's names, so both modules must agree on them; with the
    /// desktop's EULA service.
    /// </summary>
    public class LocalStorageRegistrationModule : Basketball.Infrastructure.DependencyRegistrations.LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// The agreement's URLs come from the environment configuration, its default text from the
        /// program's resources; declining it closes the program.
        /// </summary>
        protected override Eula.Eula CreateEulaService(IComponentContext context)
        {
            return new Eula.Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<LocalStorage.ApplicationSettings.IApplicationSettingsRepository>(),
                Properties.Resources.EulaContent,
                () => Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(1)));
        }
    }
}
