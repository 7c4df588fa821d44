/*
 * Immutable payload for a download progress event, carrying a whole-number percentage with the
 * bytes received so far and the expected total.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
   public class FileDownloadProgressChangedEventArgs : EventArgs
   {
      public FileDownloadProgressChangedEventArgs(int percentage, long bytesDownloaded, long totalBytesToDownload)
      {
         Percentage = percentage;
         BytesDownloaded = bytesDownloaded;
         TotalBytesToDownload = totalBytesToDownload;
      }

      /// <summary>
      /// Computed by the raiser from the two byte counts and truncated by an int cast; this class
      /// does not check it against them.
      /// </summary>
      public int Percentage { get; }

      public long BytesDownloaded { get; }

      public long TotalBytesToDownload { get; }
   }
}
