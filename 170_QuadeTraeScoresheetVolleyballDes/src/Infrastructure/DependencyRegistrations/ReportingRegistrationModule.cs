/*
 * Renders report Razor views to HTML strings for the desktop build. The reporting module overrides
 * the base module to supply WindowsRazorTemplateCompiler, which holds the precompiled views
 * assembly as an MVC application part. On each Compile call it builds a fresh service collection
 * with MVC, logging, hosting and diagnostic services and adds that part. It then resolves
 * RazorViewToStringRenderer and blocks until the view has rendered.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.LiveStats.Reporting;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Razor.RuntimeCompilation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Microsoft.Extensions.ObjectPool;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.DependencyRegistrations
{
    public class ReportingRegistrationModule : ReportingRegistrationModuleBase
    {
        protected override IRazorTemplateCompiler CreateRazorTemplateCompiler(IComponentContext context)
        {
            return new WindowsRazorTemplateCompiler();
        }
    }
    
    public class WindowsRazorTemplateCompiler : IRazorTemplateCompiler
    {
        private readonly ApplicationPart _viewApplicationPart;

        public WindowsRazorTemplateCompiler()
        {
            // The assembly name is the ReportType namespace with ".Views" appended; Assembly.Load
            // throws if no such assembly is found, so construction fails early.
            var assembly = Assembly.Load(typeof(ReportType).Namespace + ".Views");
            _viewApplicationPart = new CompiledRazorAssemblyPart(assembly);
        }


        public string Compile(string name, object model)
        {
            var rendererTask = GetRenderer().RenderViewToStringAsync(name, model);

            // Result blocks the calling thread until rendering finishes and wraps any rendering
            // exception in an AggregateException.
            var html = rendererTask.Result;
            return html;
        }

        private RazorViewToStringRenderer GetRenderer()
        {
            // A new container is built on every call, so no singleton from one render is reused by
            // the next.
            var services = new ServiceCollection();
            var appDirectory = Directory.GetCurrentDirectory();

            var hostingEnvironment = new HostingEnvironment
                                     {
                                         ApplicationName = Assembly.GetEntryAssembly()?.GetName().Name
                                     };
            services.AddSingleton<IHostingEnvironment>(hostingEnvironment);

            services.Configure<MvcRazorRuntimeCompilationOptions>(options =>
                                                       {
                                                           // Replacing the default file providers makes runtime
                                                           // compilation look for view files only under the
                                                           // current working directory, which may differ from
                                                           // the executable's folder.
                                                           options.FileProviders.Clear();
                                                           options.FileProviders.Add(new Microsoft.Extensions.FileProviders.PhysicalFileProvider(appDirectory));
                                                       });

            services.AddSingleton<ObjectPoolProvider, DefaultObjectPoolProvider>();
            // MVC services consume a DiagnosticSource, supplied here under the usual ASP.NET Core
            // listener name.
            var diagnosticListener = new DiagnosticListener("Microsoft.AspNetCore");
            services.AddSingleton<DiagnosticSource>(diagnosticListener);
            services.AddLogging();

            services.AddMvc()
                    .ConfigureApplicationPartManager(x => x.ApplicationParts.Add(_viewApplicationPart));
            services.AddSingleton<RazorViewToStringRenderer>();

            var buildServiceProvider = services.BuildServiceProvider();
            var serviceProvider = buildServiceProvider.GetRequiredService<RazorViewToStringRenderer>();
            return serviceProvider;
        }
    }
}
