/*
 * Implements CefSharp's request handler with one active callback: when the render subprocess
 * terminates, the termination status is logged as an error and the browser reloads, which makes
 * CEF start a new render process for the page. Every other callback is empty or returns the value
 * that lets CEF carry on with its own handling, so navigation, resource loading and responses pass
 * through unchanged.
 */
using System.Security.Cryptography.X509Certificates;
using CefSharp;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.CefSharp
{
    /// <summary>
    /// Request handler that keeps the browser's default behaviour and, when the render process
    /// dies, reloads the page so a new one is started.
    /// </summary>
    public class CefSubprocessWatcherRequestHandler : IRequestHandler
    {
        /// <summary>
        /// One logger shared by all instances of the handler.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<CefSubprocessWatcherRequestHandler>();

        /// <summary>
        /// Returning false lets the navigation go ahead; true would cancel it.
        /// </summary>
        public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect) => false;

        public bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) => false;

        public bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) => false;

        public void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
        {
        }

        /// <summary>
        /// Continue lets each resource request proceed at once, without using the callback.
        /// </summary>
        public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) => CefReturnValue.Continue;

        public bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => false;

        public bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback) => false;

        /// <summary>
        /// Called by CEF when the render process exits abnormally, for example after a crash or
        /// when it is killed; the status says which.
        /// </summary>
        public void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)
        {
            Logger.Error("Browser subprocess terminated with status: {0}. Reloading the page to restart it", status);
            // The reload goes through the IBrowser passed in, so it targets the browser whose
            // renderer died.
            browser.Reload();
        }

        public bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback) => false;

        public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
        }

        public bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url) => false;

        public void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response) => false;

        /// <summary>
        /// Null means no response body is filtered.
        /// </summary>
        public IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response) => null;

        public void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
        }
    }
}
