using Autofac;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.eScoresheet.Volleyball.Reporting.Printing;
using QuadeTra.eScoresheet.Volleyball.Reporting.Publishing;
using QuadeTra.LiveStats.Reporting;
using System;
using System.IO;
using RazorLight;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Registers report generation, PDF output, printing and publishing, with a Razor engine that
    /// renders views embedded in the reporting assembly. A derived module chooses the template
    /// compiler by implementing CreateRazorTemplateCompiler, and Load registers its result as
    /// IRazorTemplateCompiler. Every registration except ReportPublisher is a singleton, so the
    /// file writer, engine, generators and printers are shared.
    /// </summary>
    public abstract class ReportingRegistrationModuleBase : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateReportFileWriter)
                   .As<IReportFileWriter>()
                   .SingleInstance();

            // The default header and footer images lie in Resources beside the program.
            builder.Register(_ => new ReportingDefaultImageProvider(System.Reflection.Assembly.GetEntryAssembly()))
                   .As<IReportingDefaultImageProvider>()
                   .SingleInstance();

            builder.RegisterType<PrintManager>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<PrintersProvider>()
                   .As<IPrintersProvider>()
                   .SingleInstance();

            builder.RegisterType<DefaultPdfGeneratorToolProvider>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<ReportPdfGenerator>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.Register(CreateRazorTemplateCompiler)
                   .As<IRazorTemplateCompiler>()
                   .SingleInstance();

            builder.Register(CreateRazorLightEngine)
                   .As<IRazorLightEngine>()
                   .SingleInstance();

            builder.RegisterType<PdfPrinter>()
                   .As<IPdfPrinter>()
                   .SingleInstance();

            // No SingleInstance, so each resolve gets a new publisher built over the shared
            // singletons.
            builder.RegisterType<ReportPublisher>()
                .AsImplementedInterfaces();

            base.Load(builder);
        }

        /// <summary>
        /// Runs once, when the singleton writer is first resolved, so the output path is fixed for
        /// the container's life.
        /// </summary>
        private ReportFileWriter CreateReportFileWriter(IComponentContext context)
        {
            // Reports go under the user's Documents folder. On Windows that is typically
            // C:\Users\<user>\Documents\QuadeTra\Reports. Nothing here creates the directory.
            var documentsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "QuadeTra", "Reports");
            return new ReportFileWriter(documentsDirectory);
        }

        /// <summary>
        /// Static and independent of the container. It is built once because its registration is a
        /// singleton, so the memory cache of compiled templates lasts as long as the container.
        /// </summary>
        private static RazorLightEngine CreateRazorLightEngine(IComponentContext context)
        {
            // The report views are resources embedded in the assembly of ReportGeneratorBase.
            return new RazorLightEngineBuilder()
                .SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
                .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
                // A framework assembly that the reference walk names but the runtime does not ship.
                .ExcludeAssemblies("System.Formats.Nrbf")
                .UseMemoryCachingProvider()
                .Build();
        }

        /// <summary>
        /// Implemented by each derived module; it is called once, at the first resolve of
        /// IRazorTemplateCompiler.
        /// </summary>
        protected abstract IRazorTemplateCompiler CreateRazorTemplateCompiler(IComponentContext context);
    }
}
