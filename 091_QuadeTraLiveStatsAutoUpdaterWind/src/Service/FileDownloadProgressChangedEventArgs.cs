/*
 * Progress report for a file download: a percentage together with the byte counts, for example 50
 * with 512 of 1024 bytes.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    public class FileDownloadProgressChangedEventArgs : EventArgs
    {
        public int Percentage { get; }
        public long BytesDownloaded { get; }
        public long TotalBytesToDownload { get; }

        public FileDownloadProgressChangedEventArgs(int percentage, long bytesDownloaded, long totalBytesToDownload)
        {
            Percentage = percentage;
            BytesDownloaded = bytesDownloaded;
            TotalBytesToDownload = totalBytesToDownload;
        }
    }
}
