/*
 * Registers the basketball reporting services: report configuration, file output, the reports
 * manager, printing and PDF generation, the RazorLight template engine, and the image and font
 * providers. Most of these are single instances; only the reports manager is built once per
 * lifetime scope. The league, executing assembly and time zone passed to the constructor shape the
 * settings and the asset folders. Both asset providers resolve a folder under the application
 * directory named by product and league, and the manager and storage settings both carry the time
 * zone. The module also overrides CreateReportsStorageService to supply basketball storage
 * settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration;
using QuadeTra.LiveStats.Basketball.ReportingStorage;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.ReportingStorage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using RazorLight;
using ApplicationType = QuadeTra.LiveStats.Configuration.Application.ApplicationType;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage] // DI only
    internal sealed class ReportingServiceRegistrationModule : DesktopBase.Modules.ReportingStorageRegistrationModule
    {
        private readonly League _league;
        /// <summary>
        /// Only its Location is used, to find the folder beside the application's files that holds
        /// report images and fonts.
        /// </summary>
        private readonly Assembly _executingAssembly;
        /// <summary>
        /// Passed into both the manager settings and the storage settings, so both use the same
        /// zone.
        /// </summary>
        private readonly TimeZoneInfo _timeZone;

        public ReportingServiceRegistrationModule(ILiveStatsEnvironment environment,
                                                  League league,
                                                  Assembly executingAssembly,
                                                  TimeZoneInfo timeZone)
            : base(environment)
        {
            _league = league;
            _executingAssembly = executingAssembly;
            _timeZone = timeZone;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Registered under its concrete type only, which is how CreateReportsManager resolves
            // it.
            builder.RegisterType<ReportConfigurationService>()
                   .SingleInstance();

            builder.Register(CreateReportFileWriter)
                   .As<IReportFileWriter>()
                   .SingleInstance();

            // Scoped per lifetime scope rather than as a single instance, so each scope gets its
            // own ReportsManager with freshly built settings. Its singleton dependencies are still
            // shared across scopes.
            builder.Register(CreateReportsManager)
                   .AsSelf()
                   .InstancePerLifetimeScope();

            builder.RegisterType<ReportsGeneratorFactory>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<ReportsCreator>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<PrintManager>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<RegistryBasedPdfToolProvider>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<PdfPrinter>()
                   .As<IPdfPrinter>()
                   .SingleInstance();

            builder.RegisterType<PrintersProvider>()
                   .As<IPrintersProvider>()
                   .SingleInstance();

            builder.RegisterType<ReportPdfGenerator>()
                   .As<IReportPdfGenerator>()
                   .SingleInstance();

            // Registered as IRazorLightEngine, the type CreateReportsManager resolves. As a single
            // instance, its in-memory template cache lasts as long as the container.
            builder.Register(CreateRazorLightEngine)
                   .As<IRazorLightEngine>()
                   .SingleInstance();

            builder.Register(CreateReportingDefaultImageProvider)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.Register(CreateReportFontsProvider)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            // The base registrations run after this module's own.
            base.Load(builder);
        }

        /// <summary>
        /// Builds fresh storage settings from Configuration on each call and wraps them with
        /// Options.Create, so the returned service keeps the values read at that moment.
        /// </summary>
        protected override ReportsStorageService CreateReportsStorageService(IComponentContext context)
        {
            var reportsStorageSettings = CreateBasketballReportsStorageSettings();

            return new ReportsStorageService(context.Resolve<ILogger<ReportsStorageService>>(),
                                             Options.Create(reportsStorageSettings),
                                             context.Resolve<IReportStorePublishStatusRepository>(),
                                             context.Resolve<ILocalGameRepository>(),
                                             context.Resolve<IReportsUploadService>(),
                                             context.Resolve<IReportsCreator>(),
                                             context.Resolve<SharedAggregators.ActionLogs.IActionLogAggregator>(),
                                             context.Resolve<SharedAggregators.Signatures.IGameSignatureService>());
        }

        /// <summary>
        /// The settings wrapped here carry only the time zone, and Options.Create passes that
        /// instance through unchanged.
        /// </summary>
        private ReportsManager CreateReportsManager(IComponentContext context)
        {
            var reportsManagerSettings = CreateBasketballReportsManagerSettings();

            return new ReportsManager(context.Resolve<ILogger<ReportsManager>>(),
                                      Options.Create(reportsManagerSettings),
                                      context.Resolve<IGlobalConfigurationManager>(),
                                      context.Resolve<IPrintManager>(),
                                      context.Resolve<ReportConfigurationService>(),
                                      context.Resolve<IRazorLightEngine>(),
                                      context.Resolve<IGameRulesetProvider>(),
                                      context.Resolve<IReportsGeneratorFactory>(),
                                      context.Resolve<IReportsCreator>(),
                                      context.Resolve<IGameSignatureService>(),
                                      context.Resolve<IGameAggregator>());
        }

        private static ReportFileWriter CreateReportFileWriter(IComponentContext context)
        {
            // Reports default to <MyDocuments>\QuadeTra\Reports, e.g.
            // C:\Users\x\Documents\QuadeTra\Reports.
            var defaultFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "QuadeTra", "Reports");
            return new ReportFileWriter(defaultFolder);
        }

        /// <summary>
        /// Templates are read as embedded resources rooted at ReportGeneratorBase, compiled against
        /// that type's assembly, and cached in memory once compiled.
        /// </summary>
        private static RazorLightEngine CreateRazorLightEngine(IComponentContext context)
        {
            return new RazorLightEngineBuilder().SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
                                                .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
                                                .UseMemoryCachingProvider()
                                                .Build();
        }

        /// <summary>
        /// Builds the path &lt;executing assembly
        /// directory&gt;\Resources\&lt;product&gt;\&lt;league&gt;. For example, LiveStats with Fiba
        /// and the assembly in C:\App gives C:\App\Resources\LiveStats\Fiba.
        /// </summary>
        private IReportingDefaultImageProvider CreateReportingDefaultImageProvider(IComponentContext context)
        {
            string reportsProductAssetsFolder = Path.GetDirectoryName(_executingAssembly.Location);

            // Environment here is the module's inherited environment, not System.Environment,
            // which is why the report folder code writes System.Environment in full. Any product
            // other than LiveStats or Scoresheet throws when this provider is first resolved.
            var environment = Environment.ApplicationMetadata.ApplicationType switch
            {
                ApplicationType.LiveStats => "LiveStats",
                ApplicationType.Scoresheet => "Scoresheet",
                _ => throw new ArgumentOutOfRangeException(nameof(Environment.ApplicationMetadata.ApplicationType), Environment.ApplicationMetadata.ApplicationType, string.Empty)
            };

            // Only Fiba and Altavan map to a folder; any other league throws an exception with no
            // parameter name or value.
            var league = _league switch
            {
                League.Fiba => "Fiba",
                League.Altavan => "Altavan",
                _ => throw new ArgumentOutOfRangeException()
            };

            return new ReportingDefaultImageProvider(Path.Combine(reportsProductAssetsFolder, "Resources", environment, league));
        }

        private IReportFontsProvider CreateReportFontsProvider(IComponentContext context)
        {
            string reportsProductAssetsFolder = Path.GetDirectoryName(_executingAssembly.Location);

            // Repeats the product and league mapping from CreateReportingDefaultImageProvider;
            // changing one without the other would put images and fonts in different folders.
            var environment = Environment.ApplicationMetadata.ApplicationType switch
            {
                ApplicationType.LiveStats => "LiveStats",
                ApplicationType.Scoresheet => "Scoresheet",
                _ => throw new ArgumentOutOfRangeException(nameof(Environment.ApplicationMetadata.ApplicationType), Environment.ApplicationMetadata.ApplicationType, string.Empty)
            };

            var league = _league switch
            {
                League.Fiba => "Fiba",
                League.Altavan => "Altavan",
                _ => throw new ArgumentOutOfRangeException()
            };

            // Fonts share the per-product, per-league folder used for images, e.g.
            // <appDir>\Resources\Scoresheet\Altavan.
            return new ReportFontsProvider(Path.Combine(reportsProductAssetsFolder, "Resources", environment, league));
        }

        /// <summary>
        /// Only the time zone is set; every other ReportsManagerSettings member keeps its default.
        /// </summary>
        private ReportsManagerSettings CreateBasketballReportsManagerSettings()
        {
            var reportsManagerSettings = new ReportsManagerSettings
            {
                ReportsTimeZone = _timeZone,
            };
            return reportsManagerSettings;
        }

        /// <summary>
        /// Reads the storage switch, timeout and retry limits from Configuration each time the
        /// storage service is created, together with the shared time zone.
        /// </summary>
        private ReportsStorageSettings CreateBasketballReportsStorageSettings()
        {
            var reportsStorageSettings = new ReportsStorageSettings
            {
                IsReportsStorageEnabled = Configuration.IsReportsStorageEnabled,
                ReportsStorageTimeout = Configuration.ReportsStorageTimeout,
                MaxRetries = Configuration.ReportsUploadMaxRetries,
                MaxRetryInterval = Configuration.ReportsUploadMaxRetryInterval,
                ReportsTimeZone = _timeZone
            };

            return reportsStorageSettings;
        }
    }
}
