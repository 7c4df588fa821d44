/*
 * Extends the global configuration registration with a resource culture manager and supplies
 * default global settings in which both the report and UI language come from the application
 * metadata's default language.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;

internal sealed class GlobalConfigurationRegistrationModule : GlobalConfigurationManagerRegistrationModule
{
    private readonly IApplicationMetadata _applicationMetadata;

    public GlobalConfigurationRegistrationModule(EnvironmentConfiguration configuration, string profileFolderPath,
        IApplicationMetadata applicationMetadata) : base(configuration, profileFolderPath)
    {
        _applicationMetadata = applicationMetadata;
    }

    protected override void Load(ContainerBuilder builder)
    {
        // The base registrations run first, so if the base module registers a service that
        // ResourceCultureManager also implements, this later registration becomes the default.
        base.Load(builder);
        builder.RegisterType<ResourceCultureManager>().AsImplementedInterfaces().SingleInstance();
    }

    protected override GlobalConfiguration GetDefaultGlobalConfiguration()
    {
        return new GlobalConfiguration
        {
            ReportsLanguage = _applicationMetadata.DefaultLanguage,
            UiLanguage = _applicationMetadata.DefaultLanguage,
        };
    }
}
