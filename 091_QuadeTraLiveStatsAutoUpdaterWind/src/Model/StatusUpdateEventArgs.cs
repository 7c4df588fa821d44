/*
 * Carries one snapshot of update progress to InstallationViewModel, which copies every field into
 * its bindable properties on the UI thread.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    public class StatusUpdateEventArgs : EventArgs
    {
        public int DownloadPercent { get; }
        public ProgressStatus Status { get; }
        public ProgressStep Step { get; }
        /// <summary>
        /// The view model reads only Message from this; null clears the error text shown.
        /// </summary>
        public Exception Error { get; }

        public string UninstallingProductName { get; }

        public long TotalBytesToDownload { get; }
        public long BytesDownloaded { get; }
        /// <summary>
        /// The parameter order differs from the property order: the percent comes before the byte
        /// counts, and the error and product name come last.
        /// </summary>
        public StatusUpdateEventArgs(ProgressStatus status, ProgressStep step, int downloadPercent, long bytesDownloaded, long totalBytesToDownload, Exception error, string uninstallingProductName)
        {
            Status = status;
            Step = step;
            Error = error;
            DownloadPercent = downloadPercent;
            BytesDownloaded = bytesDownloaded;
            TotalBytesToDownload = totalBytesToDownload;
            UninstallingProductName = uninstallingProductName;
        }
    }
}
