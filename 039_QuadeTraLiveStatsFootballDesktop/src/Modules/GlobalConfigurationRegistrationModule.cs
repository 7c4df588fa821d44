/*
 * Extends the shared global-configuration registration by adding a singleton culture manager. It
 * also supplies this application's default GlobalConfiguration, in which both the report language
 * and the UI language come from the application metadata's DefaultLanguage.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    internal sealed class GlobalConfigurationRegistrationModule : GlobalConfigurationManagerRegistrationModule
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public GlobalConfigurationRegistrationModule(EnvironmentConfiguration configuration, string profileFolderPath, IApplicationMetadata applicationMetadata)
            : base(configuration, profileFolderPath)
        {
            _applicationMetadata = applicationMetadata;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations are added first, and the culture manager is added after them.
            base.Load(builder);

            builder.RegisterType<ResourceCultureManager>().AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// The base module calls this override. Only the two language properties are set, and every
        /// other GlobalConfiguration property keeps its default value.
        /// </summary>
        protected override GlobalConfiguration GetDefaultGlobalConfiguration()
        {
            return new GlobalConfiguration
            {
                ReportsLanguage = _applicationMetadata.DefaultLanguage,
                UiLanguage = _applicationMetadata.DefaultLanguage
            };
        }
    }
}
