/*
 * Wires the reporting stack into Autofac on top of the shared report-storage module. It registers
 * default report images read from a given assembly, a file writer aimed at the user's Documents
 * folder, printing and PDF services, and a RazorLight engine for templates embedded next to
 * ReportGeneratorBase. Every registration made here is a singleton. CreateReportsStorageService
 * overrides the base module's factory and assembles the storage service from resolved
 * dependencies.
 */
using System.IO;
using System.Reflection;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.eScoresheet.Volleyball.Reporting.Printing;
using QuadeTra.eScoresheet.Volleyball.ReportingStorage;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using RazorLight;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;
public sealed class ReportingRegistrationModule : ReportingStorageRegistrationModule
{
    /// <summary>
    /// The assembly default report images are read from. It is passed in by the caller, so it can
    /// differ from the assembly that contains this module.
    /// </summary>
    private readonly Assembly _executingAssembly;

    public ReportingRegistrationModule(ILiveStatsEnvironment environment, Assembly executingAssembly)
        : base(environment)
    {
        _executingAssembly = executingAssembly;
    }

    protected override void Load(ContainerBuilder builder)
    {
        // Base registrations run first. In Autofac the last registration for a service becomes its
        // default, so registrations below take precedence over any base registration for the same
        // service.
        base.Load(builder);

        // AsImplementedInterfaces exposes the provider under every interface it implements, not
        // only IReportingDefaultImageProvider.
        builder.Register(CreateReportingDefaultImageProvider)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateReportFileWriter).As<IReportFileWriter>().SingleInstance();

        builder.RegisterType<PrintManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<PrintersProvider>().As<IPrintersProvider>().SingleInstance();

        builder.RegisterType<RegistryBasedPdfToolProvider>().As<IPdfGeneratorToolProvider>().SingleInstance();
        builder.RegisterType<ReportPdfGenerator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<PdfPrinter>().As<IPdfPrinter>().SingleInstance();

        builder.Register(CreateRazorLightEngine).As<IRazorLightEngine>().SingleInstance();
    }

    protected override ReportsStorageService CreateReportsStorageService(IComponentContext context)
    {
        // Each dependency is resolved at creation time, so all of them must be registered by this
        // or another module, or resolution fails.
        return new ReportsStorageService(
            Options.Create(CreateReportsStorageSettings()),
            context.Resolve<ILogger<ReportsStorageService>>(),
            context.Resolve<LiveStats.LocalStorage.Streaming.IReportStorePublishStatusRepository>(),
            context.Resolve<IReportService>(),
            context.Resolve<ISharedActionAggregator>(),
            context.Resolve<LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(),
            context.Resolve<IReportsUploadService>());
    }

    private IReportingDefaultImageProvider CreateReportingDefaultImageProvider(IComponentContext context)
    {
        return new ReportingDefaultImageProvider(_executingAssembly);
    }

    private static ReportFileWriter CreateReportFileWriter(IComponentContext context)
    {
        // Reports go to the user's Documents folder, for example "Documents\QuadeTra\Reports", so
        // each Windows user gets their own output folder.
        var path = Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
            "QuadeTra",
            "Reports");
        return new ReportFileWriter(path);
    }

    private static RazorLightEngine CreateRazorLightEngine(IComponentContext context)
    {
        // Templates are read as embedded resources from ReportGeneratorBase's assembly, rooted at
        // that type's namespace. Compiled templates are cached in memory, so repeated renders skip
        // recompilation.
        return new RazorLightEngineBuilder()
            .SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
            .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
            // A framework assembly that the reference walk names but the runtime does not ship.
            .ExcludeAssemblies("System.Formats.Nrbf")
            .UseMemoryCachingProvider()
            .Build();
    }
}
