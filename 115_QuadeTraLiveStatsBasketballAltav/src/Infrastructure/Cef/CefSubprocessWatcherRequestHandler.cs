/*
 * Supplies a CefSharp request handler whose one active behaviour is recovering from a dead render
 * process: when CEF reports that the render subprocess has terminated, the handler logs the
 * termination status and reloads the browser, which makes CEF start a new render process. Every
 * other callback returns a constant or does nothing, so ordinary navigation and resource loading
 * go ahead without being intercepted.
 */
using System.Security.Cryptography.X509Certificates;
using CefSharp;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Cef
{
    internal class CefSubprocessWatcherRequestHandler : IRequestHandler
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<CefSubprocessWatcherRequestHandler>();

        /// <summary>
        /// Returning false lets the navigation proceed, so no URL is filtered here.
        /// </summary>
        public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect)
        {
            return false;
        }

        public bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        /// <summary>
        /// Returning false without touching the callback makes CEF cancel the request on any
        /// certificate error.
        /// </summary>
        public bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }

        public void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
        {
        }

        /// <summary>
        /// Continue lets every resource request go ahead at once, without waiting on the callback.
        /// </summary>
        public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            return CefReturnValue.Continue;
        }

        public bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme,
            IAuthCallback callback)
        {
            return false;
        }

        public bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates,
            ISelectClientCertificateCallback callback)
        {
            return true;
        }

        /// <summary>
        /// The status is only logged, and the reload happens whatever its value is. Reloading the
        /// same browser makes CEF spawn a fresh render process, so the page recovers without
        /// restarting the application.
        /// </summary>
        public void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)

        {
            Logger.Error("Cef Subprocess terminated with status: {0}. refreshing browser page to restart it", status);
            browser.Reload();
        }

        public bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            return true;
        }

        public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
        }

        public bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url)
        {
            return true;
        }

        public void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return false;
        }

        /// <summary>
        /// Null means responses are passed through with no filter applied.
        /// </summary>
        public IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return null;
        }

        public void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status,
            long receivedContentLength)
        {
        }
    }
}
