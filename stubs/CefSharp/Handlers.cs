// Plain stand-in for CefSharp (embedded Chromium, not served by any registry): the browser,
// request, download and context-menu handler contracts in the form the desktops implement them.
// No browser calls them here.
using System.Security.Cryptography.X509Certificates;

namespace CefSharp
{
    /// <summary>
    /// Only Reload is declared here, while CefSharp's IWebBrowser also carries members such as Load
    /// and Address.
    /// </summary>
    public interface IWebBrowser
    {
        void Reload();
    }

    public interface IBrowser
    {
        void Reload();
    }

    /// <summary>
    /// This interface and the others down to IContextMenuParams have no members here, while
    /// CefSharp's carry data such as a frame's or request's Url.
    /// </summary>
    public interface IFrame { }

    public interface IRequest { }

    public interface IResponse { }

    public interface IResponseFilter { }

    public interface ISslInfo { }

    public interface IRequestCallback { }

    public interface IAuthCallback { }

    public interface ISelectClientCertificateCallback { }

    public interface IContextMenuParams { }

    public interface IMenuModel
    {
        bool Clear();
    }

    public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow, SaveToDisk, OffTheRecord, IgnoreAction }

    /// <summary>
    /// Only three of CefSharp's network error codes are defined here, with the same values as in
    /// CefSharp.
    /// </summary>
    public enum CefErrorCode { None = 0, Failed = -2, Aborted = -3 }

    public enum CefReturnValue { Cancel = 0, Continue, ContinueAsync }

    public enum CefTerminationStatus { AbnormalTermination, ProcessWasKilled, ProcessCrashed, OutOfMemory }

    public enum UrlRequestStatus { Unknown, Success, IoPending, Canceled, Failed }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect);
        bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture);
        bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
        void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath);
        CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
        bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback);
        void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status);
        bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback);
        void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url);
        void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser);
        bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
    }

    /// <summary>
    /// Only the suggested file name is kept here, while CefSharp's DownloadItem also reports the
    /// URL, sizes, progress and completion.
    /// </summary>
    public class DownloadItem
    {
        public string SuggestedFileName { get; set; }
    }

    public interface IBeforeDownloadCallback : System.IDisposable
    {
        bool IsDisposed { get; }

        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback : System.IDisposable { }

    public interface IDownloadHandler
    {
        void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
    }

    public class LoadErrorEventArgs : System.EventArgs
    {
        public LoadErrorEventArgs(string failedUrl, CefErrorCode errorCode, string errorText)
        {
            FailedUrl = failedUrl;
            ErrorCode = errorCode;
            ErrorText = errorText;
        }

        public string FailedUrl { get; }

        public CefErrorCode ErrorCode { get; }

        public string ErrorText { get; }
    }
}
