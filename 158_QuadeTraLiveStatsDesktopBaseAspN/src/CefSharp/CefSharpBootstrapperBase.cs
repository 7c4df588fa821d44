/*
 * Specializes the bootstrapper core for a desktop UI hosted in CefSharp. Before the API starts, it
 * initializes CefSharp with the static files directory and the remote debugging port from
 * configuration, then runs the base step. After the API starts, it creates the browser window on
 * the configured web host port and binds power mode change handling, then runs the base step. The
 * same directory is served to the browser through OWIN static files. Subclasses supply every
 * CefSharp-specific step.
 */
using System;
using DataContractSerialization = System.Runtime.Serialization;
using Autofac;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;
using Owin;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.CefSharp
{
    public abstract class CefSharpBootstrapperBase<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>
        : BootstrapperCore<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>
        where TEnvironment : LiveStatsEnvironment<TEnvironmentConfiguration, TApplicationMetadata>
        where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
        where TApplicationMetadata : IApplicationMetadata
        where TStartupModel : StartupModelBase
    {
        protected CefSharpBootstrapperBase(TApplicationMetadata applicationMetadata
            , CommandLineOptionsBase<TStartupModel> commandLineOptions
        ) : base(applicationMetadata, commandLineOptions)
        {
        }

        protected override void RunAfterApiStart()
        {
            // The window gets the port read from configuration, so it points at the same port the
            // web host was configured with.
            CreateCefSharpWindow(Environment.Configuration.GetWebHostPort());
            BindOnPowerModeChanged();
            // The base step runs only after the window exists and the power mode handler is bound.
            base.RunAfterApiStart();
        }

        protected override void RunBeforeApiStart()
        {
            // The debugging port is nullable and passed on unchanged, so it is up to the subclass
            // to decide what null means.
            InitializeCefSharp(GetStaticFilesDirectoryPath(), Environment.Configuration.CefRemoteDebuggingPortNumber);
            base.RunBeforeApiStart();
        }

        protected override void ExposeUiStaticFiles(IAppBuilder appBuilder)
        {
            var fileSystem = new PhysicalFileSystem(GetStaticFilesDirectoryPath());

            // With unknown file types enabled, files whose extension has no known content type are
            // still served instead of being passed over.
            appBuilder.UseStaticFiles(new StaticFileOptions
            {
                FileSystem = fileSystem,
                ServeUnknownFileTypes = true
            });
        }
        
        /// <summary>
        /// Works like the override above but takes the directory as a parameter rather than using
        /// the default static files path.
        /// </summary>
        protected void ExposeUiStaticFiles(IAppBuilder appBuilder, string staticFilesDirectoryPath)
        {
            var fileSystem = new PhysicalFileSystem(staticFilesDirectoryPath);

            appBuilder.UseStaticFiles(new StaticFileOptions
            {
                FileSystem = fileSystem,
                ServeUnknownFileTypes = true
            });
        }

        protected abstract void InitializeCefSharp();
        protected abstract void BindOnPowerModeChanged();
        protected abstract void OnPowerModeChanged(object sender, object e);
        protected abstract string GetSplashScreenImageAsset(EnvironmentType envType);
        protected abstract void CreateCefSharpWindow(int port);
        /// <summary>
        /// This is the initializer that RunBeforeApiStart calls; the parameterless
        /// InitializeCefSharp above is not called from this class.
        /// </summary>
        protected abstract void InitializeCefSharp(string staticFilesDirectoryPath, int? debugPortNumber);
    }
}
