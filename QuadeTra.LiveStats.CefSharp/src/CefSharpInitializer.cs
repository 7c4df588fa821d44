using System;
using System.IO;
using System.Reflection;
using CefSharp;
using CefSharp.SchemeHandler;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.CefSharp
{
    /// <summary>
    /// Starts the embedded browser once per process, loads the browser's own assemblies from the
    /// architecture folder beside the program, and hands out the context-menu handler that keeps
    /// the browser's menu empty.
    /// </summary>
    public static class CefSharpInitializer
    {
        public const string LocalFolderScheme = "localfolder";

        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(CefSharpInitializer));

        /// <summary>
        /// The static UI files are served to the browser under the localfolder scheme; a debug port
        /// opens the browser's remote debugging on that port.
        /// </summary>
        public static void Initialize(string staticFilesDirectoryPath, int? debugPortNumber)
        {
            if (Cef.IsInitialized)
            {
                return;
            }

            var settings = new CefSettings
            {
                CachePath = Path.Combine(AppContext.BaseDirectory, "cache")
            };

            if (debugPortNumber.HasValue)
            {
                settings.RemoteDebuggingPort = debugPortNumber.Value;
            }

            settings.RegisterScheme(new CefCustomScheme
            {
                SchemeName = LocalFolderScheme,
                SchemeHandlerFactory = new FolderSchemeHandlerFactory(staticFilesDirectoryPath)
            });

            Logger.Info("Initializing browser with static files from {0}", staticFilesDirectoryPath);
            Cef.Initialize(settings);
        }

        /// <summary>
        /// AssemblyResolve handler: a CefSharp assembly is loaded from the x64 or x86 folder
        /// beside the program, matching the running process; any other name is left to the
        /// runtime.
        /// </summary>
        public static Assembly Resolver(object sender, ResolveEventArgs args)
        {
            if (!args.Name.StartsWith("CefSharp", StringComparison.Ordinal))
            {
                return null;
            }

            var assemblyName = args.Name.Split(new[] { ',' }, 2)[0] + ".dll";
            var architectureFolder = Environment.Is64BitProcess ? "x64" : "x86";
            var assemblyPath = Path.Combine(AppContext.BaseDirectory, architectureFolder, assemblyName);

            return File.Exists(assemblyPath) ? Assembly.LoadFile(assemblyPath) : null;
        }

        public static IContextMenuHandler GetNoopContextMenuHandler()
        {
            return new CustomContextHandler();
        }

        /// <summary>
        /// Removes every entry of the browser's context menu, so right-click shows nothing.
        /// </summary>
        public class CustomContextHandler : IContextMenuHandler
        {
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                model.Clear();
            }
        }
    }
}
