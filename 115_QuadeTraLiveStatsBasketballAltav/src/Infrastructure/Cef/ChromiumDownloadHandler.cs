/*
 * Lets each CefSharp download proceed under the browser's suggested file name, with a save dialog
 * shown; progress updates are ignored.
 */
using CefSharp;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Cef
{
    public class ChromiumDownloadHandler : IDownloadHandler
    {
        public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            if (!callback.IsDisposed)
            {
                // The IsDisposed check skips a callback that has already been released, and the
                // using block disposes this one after Continue.
                using (callback)
                {
                    callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
                }
            }
        }

        public void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
        }
    }
}
