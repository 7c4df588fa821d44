/*
 * Registers the reporting pipeline for one league. The league chooses the report creator, and
 * everything else is shared: an image provider over the given assembly, a file writer under the
 * user's Documents folder, report and print managers, PDF tooling, the generator factory, the
 * individual report generators and a RazorLight engine for embedded templates. Most registrations
 * are singletons. The individual report generators have no lifetime set, so each resolve creates a
 * new one. A League value other than the two handled values throws while the module loads, before
 * the container is built.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.Reports;
using QuadeTra.LiveStats.Football.ReportingService.Reports.FullTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.HalfTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanBoxScoreReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanGameRosterReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.PlayerTeamStatisticsReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.RefereeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.SquadListReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.TacticalLineUpReport;
using QuadeTra.LiveStats.Reporting;
using RazorLight;
using System;
using System.IO;
using System.Reflection;
using QuadeTra.LiveStats.Football.Hubs.Games.Printing;
using Module = Autofac.Module;
using RegistryBasedPdfToolProvider = QuadeTra.LiveStats.Reporting.RegistryBasedPdfToolProvider;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public sealed class ReportingServiceRegistrationModule : Module
    {
        /// <summary>
        /// This is the assembly handed to ReportingDefaultImageProvider as the source of default
        /// report images.
        /// </summary>
        private readonly Assembly _executingAssembly;
        private readonly Football.Configuration.League _league;

        public ReportingServiceRegistrationModule(Assembly executingAssembly, Football.Configuration.League league)
        {
            _executingAssembly = executingAssembly;
            _league = league;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Exactly one creator is registered per league, so its interfaces resolve to a single
            // implementation. For example, Intl gets FootballReportCreator.
            switch (_league)
            {
                case Football.Configuration.League.Intl:
                    builder.RegisterType<FootballReportCreator>().AsImplementedInterfaces().SingleInstance();
                    break;
                case Football.Configuration.League.Altavan:
                    builder.RegisterType<AltavanReportCreator>().AsImplementedInterfaces().SingleInstance();
                    break;
                default:
                    // Any other League value stops container setup with
                    // ArgumentOutOfRangeException as soon as Load runs.
                    throw new ArgumentOutOfRangeException();
            }

            // The image provider is built from a delegate so it can receive the assembly captured
            // by the constructor.
            builder.Register(CreateReportingDefaultImageProvider).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateReportFileWriter).As<IReportFileWriter>().SingleInstance();
            builder.RegisterType<ReportsManager>().AsSelf().SingleInstance();
            builder.RegisterType<DefaultPrintSettingsFactory>().AsSelf().SingleInstance();
            builder.RegisterType<PrintManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<RegistryBasedPdfToolProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ReportPdfGenerator>().As<IReportPdfGenerator>().SingleInstance();
            builder.RegisterType<ReportGeneratorFactory>().AsImplementedInterfaces().SingleInstance();

            // The generators for both leagues are registered whatever _league is. Each is
            // registered AsSelf with the default lifetime, so a fresh generator is produced per
            // resolve. The header/footer generator below is the only shared one.
            builder.RegisterType<FullTimeReportGenerator>().AsSelf();
            builder.RegisterType<HalfTimeReportGenerator>().AsSelf();
            builder.RegisterType<SquadListReportGenerator>().AsSelf();
            builder.RegisterType<TacticalLineUpReportGenerator>().AsSelf();
            builder.RegisterType<PlayerTeamStatisticsReportGenerator>().AsSelf();
            builder.RegisterType<AltavanBoxScoreReportGenerator>().AsSelf();
            builder.RegisterType<AltavanPlayByPlayReportGenerator>().AsSelf();
            builder.RegisterType<AltavanGameRosterReportGenerator>().AsSelf();
            builder.RegisterType<ShotChartReportGenerator>().AsSelf();
            builder.RegisterType<RefereeReportGenerator>().AsSelf();
            builder.RegisterType<ReportHeaderFooterGenerator>().AsSelf().SingleInstance();

            // A single engine serves all reports. It reads templates as embedded resources of the
            // assembly that contains ReportModelBase. The memory caching provider keeps compiled
            // templates for reuse within the running process.
            builder.Register(CreateRazorLightEngine).AsSelf().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// The method is static because it uses no module state. The engine is built on the first
        /// resolve of RazorLightEngine or of one of its interfaces.
        /// </summary>
        private static RazorLightEngine CreateRazorLightEngine(IComponentContext context)
        {
            return new RazorLightEngineBuilder()
                .UseEmbeddedResourcesProject(typeof(ReportModelBase))
                .SetOperatingAssembly(typeof(ReportModelBase).Assembly)
                .ExcludeAssemblies("System.Formats.Nrbf")
                .UseMemoryCachingProvider()
                .Build();
        }

        private static ReportFileWriter CreateReportFileWriter(IComponentContext context)
        {
            // Reports are written under the user's Documents folder in an QuadeTra\Reports
            // subfolder, for example Documents\QuadeTra\Reports.
            var myDocumentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "QuadeTra", "Reports");
            // Because the registration is a singleton, the Documents path is computed once, on
            // first resolve, and is reused for every report written afterwards.
            return new ReportFileWriter(myDocumentPath);
        }

        private IReportingDefaultImageProvider CreateReportingDefaultImageProvider(IComponentContext context)
        {
            // This factory is an instance method because it needs _executingAssembly. The other
            // two factories are static.
            return new ReportingDefaultImageProvider(_executingAssembly);
        }
    }
}
