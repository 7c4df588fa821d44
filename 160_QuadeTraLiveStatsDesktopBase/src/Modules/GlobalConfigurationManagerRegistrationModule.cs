/*
 * Registers the global configuration manager and the system helpers for power supply status,
 * system compliance and system information as singletons. It also sets two process-wide values
 * while Load runs: the code page encoding provider and the DateTimeProvider time source. The
 * profile folder path and default global configuration are passed to the configuration manager.
 * The power supply and date-time factories fall back to simpler implementations when the platform
 * lacks support or network time fails.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Text;
using Autofac;
using QuadeTra.DateProviders;
using QuadeTra.DateProviders.Providers;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public class GlobalConfigurationManagerRegistrationModule : Module
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(GlobalConfigurationManagerRegistrationModule));
        private readonly string _profileFolderPath;
        private readonly EnvironmentConfiguration _configuration;

        public GlobalConfigurationManagerRegistrationModule(
            EnvironmentConfiguration configuration,
            string profileFolderPath)
        {
            _profileFolderPath = profileFolderPath;
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Runs at Load, not at resolve. Code page encodings become available to
            // Encoding.GetEncoding for the whole process.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // Each TypedParameter fills the constructor parameter of matching type.
            // GetDefaultGlobalConfiguration is called once here, and that single object is handed
            // to the manager.
            builder.RegisterType<GlobalConfigurationManager>()
                .WithParameter(new TypedParameter(typeof(string), _profileFolderPath))
                .WithParameter(new TypedParameter(typeof(GlobalConfiguration), GetDefaultGlobalConfiguration()))
                .AsImplementedInterfaces().SingleInstance();

            builder.Register(CreatePowerSupplyStatusProvider).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateSystemComplianceEvaluator).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateSystemInformationProvider).AsImplementedInterfaces().SingleInstance();

            // The time source is created and set globally now, before the container is built. It
            // is not a container registration.
            DateTimeProvider.SetSource(CreateDateTimeSource());

            base.Load(builder);
        }

        protected virtual QuadeTra.LiveStats.Configuration.GlobalConfiguration GetDefaultGlobalConfiguration()
        {
            return new GlobalConfiguration()
            {
                ReportsLanguage = LanguageDto.English,
                UiLanguage = LanguageDto.English
            };
        }

        /// <summary>
        /// Only a SocketException thrown while constructing the NTP source triggers the fallback to
        /// the simple source. Any other exception propagates out of Load.
        /// </summary>
        protected virtual IDateTimeSource CreateDateTimeSource()
        {
            try
            {
                return new NtpDateTimeSource();
            }
            catch (SocketException)
            {
                return new SimpleDateTimeSource();
            }
        }

        private IPowerSupplyStatusProvider CreatePowerSupplyStatusProvider(IComponentContext context)
        {
            try
            {
                // Runs on the first resolve. The query interval comes from the environment
                // configuration given to the constructor.
                return new PowerSupplyStatusProviderFactory().CreateForCurrentOperatingSystem(_configuration.PowerSupplyStatusQueryInterval);
            }
            catch (NotImplementedException e)
            {
                // An unsupported operating system is logged as a warning rather than failing, and
                // the empty provider is used instead. Other exceptions from the factory still
                // propagate.
                _logger.Warn(e, "Power supply status provider is not implemented.");
            }

            return new EmptyPowerSupplyStatusProvider();
        }

        private static SystemComplianceEvaluator CreateSystemComplianceEvaluator(IComponentContext context)
        {
            // The evaluator is built from fixed values and does not read the environment
            // configuration.
            return new(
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
    }
}
