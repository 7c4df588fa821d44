/*
 * Supplies the default global configuration for the shared configuration-manager registration. It
 * sets both report and UI language to the application's default language. Configuration and
 * profile folder path go to the base module; only the application metadata is kept here.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class GlobalConfigManagerRegistrationModule : GlobalConfigurationManagerRegistrationModule
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public GlobalConfigManagerRegistrationModule(EnvironmentConfiguration configuration, string profileFolderPath, IApplicationMetadata applicationMetadata) 
            : base(configuration, profileFolderPath)
        {
            _applicationMetadata = applicationMetadata;            
        }
        
        /// <summary>
        /// Both languages read the same metadata value, so they start equal. Other
        /// GlobalConfiguration properties keep the defaults of their type.
        /// </summary>
        protected override GlobalConfiguration GetDefaultGlobalConfiguration()
        {
            return new GlobalConfiguration
            {
                ReportsLanguage = _applicationMetadata.DefaultLanguage,
                UiLanguage = _applicationMetadata.DefaultLanguage,
            };
        }
    }
}
