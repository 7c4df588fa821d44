/*
 * Registers the global configuration manager as one shared instance, giving it the configuration
 * directory passed to this module and a default configuration whose UI and reports languages are
 * both English.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The component registration module for the global config manager
    /// </summary>
    public class GlobalConfigManagerRegistrationModule : Module
    {
        /// <summary>
        /// Set once by the constructor and handed to the manager when the container builds it.
        /// </summary>
        private readonly string configDirectoryPath;
        public GlobalConfigManagerRegistrationModule(string configDirectoryPath)
        {
            this.configDirectoryPath = configDirectoryPath;
        }

        /// <summary>
        /// Registers core infrastructure components
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The path is matched by type, so it is supplied to the manager's string constructor
            // parameter, and the default configuration is matched as a GlobalConfiguration.
            builder.RegisterType<GlobalConfigurationManager>().
                WithParameter(new TypedParameter(typeof(string), configDirectoryPath)).
                WithParameter(new TypedParameter(typeof(GlobalConfiguration), new GlobalConfiguration { UiLanguage = LanguageDto.English, ReportsLanguage = LanguageDto.English })).
                AsImplementedInterfaces().
                SingleInstance();

            base.Load(builder);
        }
    }
}
