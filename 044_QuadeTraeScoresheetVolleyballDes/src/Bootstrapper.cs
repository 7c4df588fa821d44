/*
 * Builds the volleyball app's dependency container by registering Autofac modules for the app,
 * reporting, health checks, SignalR and global configuration, and by adding AutoMapper profiles
 * from the prematch mappers assembly. The base class calls these overrides. The feature toggle
 * held in _featureToggle starts at the defaults and is replaced only when ConfigureFeatures finds
 * a configuration. AppRegistrationModule gets whichever toggle is held when ConfigureServices
 * runs.
 */
using System;
using System.Threading;
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;
using QuadeTra.eScoresheet.Volleyball.Prematch.Mappers;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Features;
using QuadeTra.LiveStats.DesktopBase;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp;

[ExcludeFromCodeCoverage]
internal class Bootstrapper : BootstrapperBase<League>
{
    /// <summary>
    /// The defaults stay in effect whenever the feature configuration provider returns no
    /// FeatureToggle.
    /// </summary>
    private FeatureToggle _featureToggle = FeatureToggle.Default();
    public Bootstrapper(BootstrapperSettings<League> bootstrapperSettings, CancellationTokenSource appCancellation, IApplicationMetadata applicationMetadata) : base(bootstrapperSettings, appCancellation, applicationMetadata)
    {
    }

    protected override void ConfigureServices()
    {
        RegisterModule(new AppRegistrationModule(Environment, Environment.League, _featureToggle));
        RegisterModule(new ReportingRegistrationModule(Environment, BootstrapperSettings.ExecutingAssembly));
        RegisterModule(new HealthCheckClientRegistrationModule(Environment));
        // Scans the assembly that holds PrematchProfile for AutoMapper profiles.
        ContainerBuilder.RegisterAutoMapper(false, typeof(PrematchProfile).Assembly);
    }

    protected override void ConfigureSignalR()
    {
        RegisterModule(new SignalRRegistrationModule(Environment.Configuration));
    }

    protected override void ConfigureGlobalConfigurationManager()
    {
        RegisterModule(new GlobalConfigurationRegistrationModule(Environment.Configuration, BootstrapperSettings.ProfileFolderPath, Environment.ApplicationMetadata));
    }

    protected override StartupBase CreateStartup()
    {
        return new Startup(ContainerBuilder, Environment, Environment.ApplicationMetadata);
    }

    protected override IEnvironmentConfigurationReaderFactory<League> CreateDefaultEnvironmentConfigurationReader()
    {
        return new EnvironmentConfigurationReaderFactory();
    }

    protected override void ConfigureFeatures(IFeatureConfigurationProvider featureConfigurationProvider)
    {
        var featureToggle = featureConfigurationProvider.GetFeatureConfiguration<FeatureToggle>();
        // A null result keeps the current toggle, so a missing feature configuration leaves the
        // defaults in place.
        if (featureToggle is not null)
        {
            _featureToggle = featureToggle;
        }
    }
}
