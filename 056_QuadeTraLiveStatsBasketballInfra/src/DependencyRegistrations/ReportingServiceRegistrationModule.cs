using System;
using System.IO;

using Autofac;
using Autofac.Core;

using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Reporting;

using RazorLight;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Registers report generation, report file output and PDF printing services.
    /// </summary>
    public class ReportingServiceRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReportConfigurationService>()
                .SingleInstance();

            // A single writer shared by the whole app, so every report goes to the same output
            // folder.
            builder.Register(CreateReportFileWriter)
                .As<IReportFileWriter>()
                .SingleInstance();

            // One manager per lifetime scope rather than one for the whole app.
            builder.RegisterType<ReportsManager>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<PrintManager>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // 118's provider finds wkhtmltopdf as this part's PdfGeneratorToolProvider does (a bundled
            // copy, then the registry) and also off Windows, where there is no registry.
            builder.RegisterType<RegistryBasedPdfToolProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<PdfPrinter>()
                .As<IPdfPrinter>()
                .SingleInstance();

            builder.RegisterType<PrintersProvider>()
                .As<IPrintersProvider>()
                .SingleInstance();

            builder.Register(CreateRazorLightEngine)
                .As<IRazorLightEngine>()
                .SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Reports go under the user's Personal folder in QuadeTra\Reports, for example
        /// Documents\QuadeTra\Reports on a typical Windows profile.
        /// </summary>
        private static ReportFileWriter CreateReportFileWriter(IComponentContext context)
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var outputPath = Path.Combine(appDataPath, "QuadeTra", "Reports");
            return new ReportFileWriter(outputPath);
        }

        /// <summary>
        /// Templates are read from embedded resources in the assembly holding ReportGeneratorBase,
        /// so they must be compiled in as embedded resources; compiled templates are cached in
        /// memory for the engine's lifetime. System.Formats.Nrbf, which System.Drawing.Common
        /// names and the servers don't ship, stays out of the views' references.
        /// </summary>
        private static RazorLightEngine CreateRazorLightEngine(IComponentContext context)
        {
            return new RazorLightEngineBuilder()
                .SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
                .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
                .ExcludeAssemblies("System.Formats.Nrbf")
                .UseMemoryCachingProvider()
                .Build();
        }
    }
}
