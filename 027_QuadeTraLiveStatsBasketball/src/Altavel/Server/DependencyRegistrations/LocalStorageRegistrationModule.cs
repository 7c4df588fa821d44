/*
 * Adapts the shared local storage registrations to ALTAVEL by overriding only how the EULA service
 * is created.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Eula;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations
{
    public class LocalStorageRegistrationModule : LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration)
        {
        }


        protected override Eula.Eula CreateEulaService(IComponentContext context)
        {
            // The EULA takes its hash and content URLs from the configuration, the settings
            // repository from the container, the embedded ALTAVEL text, and a callback that ends
            // the whole process with exit code 1.
            return new Eula.Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Properties.Resources.ALTAVELEula,
                () => System.Environment.Exit(1));
        }
    }
}
