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
    public class LocalStorageRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Single instance, so all consumers share one GameDataManager and therefore one
            // Repository over the local database.
            builder.Register(CreateGameDataManager).AsImplementedInterfaces().AsSelf().SingleInstance();
            builder.Register(CreateEulaService).AsSelf().SingleInstance();
            base.Load(builder);
        }

        private Basketball.Eula.Eula CreateEulaService(IComponentContext context)
        {
            // The shutdown callback exits with code 1. It goes through the WPF dispatcher because
            // Shutdown must run on the UI thread, whichever thread Eula calls it from.
            return new Basketball.Eula.Eula(
                configuration.EulaHashUrl,
                configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Resources.ALTAVELEula,
                () => System.Windows.Application.Current.Dispatcher.Invoke(()=> System.Windows.Application.Current.Shutdown(1))
            );
        }

        private IGameDataManager CreateGameDataManager(IComponentContext context)
        {
            var repository = new Repository(configuration.LocalDataDatabaseName);
            // Both stores are resolved by name. Registrations named "EventStore" and
            // "InMemoryEventStore" must exist, or the first resolve of the manager fails.
            var eventStore = context.ResolveNamed<IEventStore>("EventStore");
            var rltEventStore = context.ResolveNamed<IEventStore>("InMemoryEventStore");
            return new GameDataManager(context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(), context.Resolve<QuadeTra.LiveStats.LocalStorage.ReportsSettings.IReportsSettingsRepository>(), eventStore, rltEventStore, context.Resolve<ITestGameDataManager>());
        }
    }
}
