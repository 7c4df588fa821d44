using System.Reflection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Mvc.Razor;

namespace QuadeTra.LiveStats.Reporting;

/// <summary>
/// Renders a Razor view to an HTML string outside a web request.
/// </summary>
public class RazorTemplateCompiler : IRazorTemplateCompiler
{
    /// <summary>
    /// Blocks on the async render through Result, so a rendering failure surfaces wrapped in an
    /// AggregateException.
    /// </summary>
    public string Compile(string name, object model)
    {
        var renderer = GetRenderer();
        var task = renderer.RenderViewToStringAsync(name, model);
        return task.Result;
    }

    /// <summary>
    /// Builds a whole new service provider on every call, so nothing is shared between renders.
    /// </summary>
    private static RazorViewToStringRenderer GetRenderer()
    {
        var services = new ServiceCollection();

        // Views are looked up relative to the current working directory, not the assembly folder.
        var appDirectory = Directory.GetCurrentDirectory();
        var environment = new HostingEnvironment()
        {
            ApplicationName = Assembly.GetEntryAssembly()?.GetName().Name
        };
        
        services.AddSingleton<IHostingEnvironment>(environment);
        services.Configure<RazorViewEngineOptions>(options =>
        {
            // Clearing first makes the physical provider the only source of view files.
            options.FileProviders.Clear();
            options.FileProviders.Add(new Microsoft.Extensions.FileProviders.PhysicalFileProvider(appDirectory)
            );
        });

        services.AddSingleton<Microsoft.Extensions.ObjectPool.ObjectPoolProvider, Microsoft.Extensions.ObjectPool.DefaultObjectPoolProvider>();

        // MVC needs a DiagnosticSource and an object pool registered even when no web host runs.
        var diagnosticSource = new System.Diagnostics.DiagnosticListener("Microsoft.AspNetCore");
        services.AddSingleton<System.Diagnostics.DiagnosticSource>(diagnosticSource);

        services.AddLogging();
        services.AddMvc();
        services.AddSingleton<RazorViewToStringRenderer>();

        var provider = services.BuildServiceProvider();
        return provider.GetRequiredService<RazorViewToStringRenderer>();
    }
}
