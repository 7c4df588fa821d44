// Plain stand-in for CefSharp (embedded Chromium, not served by any registry): the global
// initialisation the desktops call. It records the settings and starts no browser process.
namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static CefSettings Settings { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            if (IsInitialized)
            {
                return false;
            }

            Settings = settings;
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public class CefSettings
    {
        public int RemoteDebuggingPort { get; set; }

        public string CachePath { get; set; }

        public System.Collections.Generic.List<CefCustomScheme> CustomSchemes { get; } = new System.Collections.Generic.List<CefCustomScheme>();

        public void RegisterScheme(CefCustomScheme scheme)
        {
            CustomSchemes.Add(scheme);
        }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public string DomainName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public interface ISchemeHandlerFactory
    {
    }
}

namespace CefSharp.SchemeHandler
{
    /// <summary>
    /// Serves the files under a folder for a custom scheme; the stand-in only keeps the folder.
    /// </summary>
    public class FolderSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public FolderSchemeHandlerFactory(string rootFolder)
        {
            RootFolder = rootFolder;
        }

        public string RootFolder { get; }
    }
}
