/*
 * Takes a config directory path and an environment configuration, and turns them into singleton
 * registrations. These cover the global configuration manager, the league ruleset provider, the
 * game feature flags, power-supply and system information providers, a system compliance evaluator
 * and the pre-match tests runner. The default global configuration and the ruleset JSON are built
 * eagerly inside Load, so a missing ruleset file fails while the container is being set up. The
 * factory methods run lazily, once, on the first resolution. The pre-match runner's factory
 * resolves the power-supply and system information providers registered here, plus other services
 * that must be registered elsewhere in the same container.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement;
using Microsoft.Extensions.Configuration;
using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class ConfigurationRegistrationModule : Autofac.Module
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<ConfigurationRegistrationModule>();

        /// <summary>
        /// Passed as the string constructor argument of GlobalConfigurationManager.
        /// </summary>
        private readonly string _configDirectoryPath;
        /// <summary>
        /// Supplies the feature toggles and the power-supply query interval used by the factory
        /// methods below.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;

        public ConfigurationRegistrationModule(string configDirectoryPath, EnvironmentConfiguration configuration)
        {
            _configDirectoryPath = configDirectoryPath;
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // TypedParameter matches constructor parameters by type. The manager's string
            // parameter gets the directory path, and its GlobalConfiguration parameter gets the
            // English defaults, built once here at load time.
            builder
                .RegisterType<GlobalConfigurationManager>()
                .WithParameter(new TypedParameter(typeof(string), _configDirectoryPath))
                .WithParameter(new TypedParameter(typeof(GlobalConfiguration), GetDefaultGlobalConfiguration()))
                .AsImplementedInterfaces()
                .SingleInstance();

            // GetConfiguration() runs now, during Load, not on first resolve, so both JSON files
            // are read before the container is built.
            builder
                .RegisterType<RulesetProvider>()
                .WithParameter(new TypedParameter(typeof(IConfigurationRoot), GetConfiguration()))
                .AsSelf()
                .SingleInstance();
            
            // A method group is registered as the factory. With SingleInstance, Autofac calls it
            // once, on the first resolution.
            builder
                .Register(CreateGameFeaturesProvider)
                .AsSelf()
                .SingleInstance();

			builder
                .Register(CreatePowerSupplyStatusProvider)
                .AsImplementedInterfaces()
                .SingleInstance();
                
			builder
                .Register(CreateSystemComplianceEvaluator)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .Register(CreateSystemInformationProvider)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .Register(CreatePreMatchTestsRunner)
                .AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }

        private GameFeaturesProvider CreateGameFeaturesProvider(IComponentContext context)
        {
            // A null FeatureToggle falls back to FeatureToggle.Default(); in either case exactly
            // these five flags are copied into GameFeatures.
            var featureToggle = _configuration.FeatureToggle ?? FeatureToggle.Default();
            return new GameFeaturesProvider(new GameFeatures
            {
                IsChallengeEnabled = featureToggle.IsChallengeEnabled,
                IsCoinTossCaptainSelectionEnabled = featureToggle.IsCoinTossCaptainSelectionEnabled,
                IsMedicalAssistanceEnabled = featureToggle.IsMedicalAssistanceEnabled,
                IsProtestEnabled = featureToggle.IsProtestEnabled,
                IsPrintSettingsEnabled = featureToggle.IsPrintSettingsEnabled
            });
        }

        private static GlobalConfiguration GetDefaultGlobalConfiguration()
        {
            return new GlobalConfiguration
            {
                ReportsLanguage = LanguageDto.English,
                UiLanguage = LanguageDto.English
            };
        }

        private IConfigurationRoot GetConfiguration()
        {
            // Ruleset paths are resolved against the entry assembly's folder. With no entry
            // assembly, the null-conditional gives null, GetDirectoryName returns null, and
            // SetBasePath throws ArgumentNullException.
            var path = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);

            // Both ruleset files are required, so Build throws if either is missing. When the same
            // key appears in both files, the ALTAVAN file, added last, overrides the international
            // one. reloadOnChange lets edits to these files be seen at runtime.
            return new ConfigurationBuilder()
                .SetBasePath(path)
                .AddJsonFile("Rulesets/League/internationalLeagueRulesets.json", optional: false, reloadOnChange: true)
                .AddJsonFile("Rulesets/League/altavanLeagueRulesets.json", optional: false, reloadOnChange: true)
                .Build();
        }

        private IPowerSupplyStatusProvider CreatePowerSupplyStatusProvider(IComponentContext context)
        {
            // The interval comes only from environment configuration, and the factory picks an
            // implementation for the running operating system.
            var queryInterval = _configuration.PowerSupplyStatusQueryInterval;
            return new PowerSupplyStatusProviderFactory().CreateForCurrentOperatingSystem(queryInterval);
        }

        private static SystemComplianceEvaluator CreateSystemComplianceEvaluator(IComponentContext context)
        {
            // All seven arguments are fixed literals, so no configuration value changes how the
            // evaluator is set up.
            return new SystemComplianceEvaluator(
                1000,
                2000,
                500,
                1000,
                1000,
                2,
                4);
        }
        
        private static ISystemInformationProvider CreateSystemInformationProvider(IComponentContext context)
        {
            return new SystemInformationProviderFactory().CreateForCurrentOperatingSystem();
        }

        /// <summary>
        /// Each Resolve throws if its service is not registered in the container. The fifth
        /// constructor argument is passed as null rather than resolved.
        /// </summary>
        private static IPreMatchTestsRunner CreatePreMatchTestsRunner(IComponentContext context)
        {
            return new PreMatchTestsRunner(
                context.Resolve<IPreMatchTestsRunnerHandler>(),
                context.Resolve<IPowerSupplyStatusProvider>(),
                context.Resolve<IPreMatchTestClient>(),
                context.Resolve<ILiveStreamHealthCheckClient>(),
                null,
                context.Resolve<ISystemInformationProvider>());
        }
    }
}
