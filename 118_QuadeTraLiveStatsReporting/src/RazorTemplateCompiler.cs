/*
 * Renders Razor views outside a web host. Each Compile call builds a minimal ASP.NET Core service
 * container and resolves a RazorViewToStringRenderer from it. The current working directory is
 * both the content root and the only file provider for runtime compilation, so view names are
 * looked up relative to it. ViewsHostingEnvironment stands in for the host environment that the
 * MVC services are given.
 */
using System.Reflection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Mvc.Razor.RuntimeCompilation;
using Microsoft.Extensions.FileProviders;

namespace QuadeTra.LiveStats.Reporting;

public class RazorTemplateCompiler : IRazorTemplateCompiler
{
    public string Compile(string name, object model)
    {
        var renderer = GetRenderer();
        var task = renderer.RenderViewToStringAsync(name, model);
        // Blocks until rendering completes. A failure, such as a view that cannot be found,
        // surfaces wrapped in an AggregateException.
        return task.Result;
    }

    private static RazorViewToStringRenderer GetRenderer()
    {
        // A new container is built for each call, so no service state is shared between renders.
        var services = new ServiceCollection();

        // Read on every call, so changing the process working directory changes where views are
        // found.
        var appDirectory = Directory.GetCurrentDirectory();
        // ApplicationName is null when the process has no managed entry assembly.
        var environment = new ViewsHostingEnvironment
        {
            ApplicationName = Assembly.GetEntryAssembly()?.GetName().Name,
            ContentRootPath = appDirectory,
            ContentRootFileProvider = new PhysicalFileProvider(appDirectory)
        };
        
        services.AddSingleton<IWebHostEnvironment>(environment);
        // Views are files compiled when they are rendered, so runtime compilation holds the file providers.
        services.Configure<MvcRazorRuntimeCompilationOptions>(options =>
        {
            // Clearing first leaves the working directory as the single source of view files.
            options.FileProviders.Clear();
            options.FileProviders.Add(new Microsoft.Extensions.FileProviders.PhysicalFileProvider(appDirectory)
            );
        });

        // Added by hand, together with the DiagnosticSource below, because no web host is present
        // to register them.
        services.AddSingleton<Microsoft.Extensions.ObjectPool.ObjectPoolProvider, Microsoft.Extensions.ObjectPool.DefaultObjectPoolProvider>();

        var diagnosticSource = new System.Diagnostics.DiagnosticListener("Microsoft.AspNetCore");
        services.AddSingleton<System.Diagnostics.DiagnosticSource>(diagnosticSource);

        services.AddLogging();
        services.AddMvc().AddRazorRuntimeCompilation();
        // Registered as a singleton so that resolving it pulls the view engine and the temp data
        // provider from this container.
        services.AddSingleton<RazorViewToStringRenderer>();

        var provider = services.BuildServiceProvider();
        return provider.GetRequiredService<RazorViewToStringRenderer>();
    }

    /// <summary>
    /// The host environment of the views (ASP.NET Core keeps its own implementation internal).
    /// </summary>
    private sealed class ViewsHostingEnvironment : IWebHostEnvironment
    {
        public string ApplicationName { get; set; }
        public IFileProvider ContentRootFileProvider { get; set; }
        public string ContentRootPath { get; set; }
        /// <summary>
        /// Fixed to Production for every render.
        /// </summary>
        public string EnvironmentName { get; set; } = "Production";
        /// <summary>
        /// A null file provider gives the views no web root files.
        /// </summary>
        public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
        public string WebRootPath { get; set; }
    }
}
