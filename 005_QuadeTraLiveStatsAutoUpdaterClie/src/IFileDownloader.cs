/*
 * Contract for a cancellable download that writes a URL's content to a local path and reports
 * progress through an event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
   public interface IFileDownloader
   {
      event EventHandler<FileDownloadProgressChangedEventArgs> ProgressChanged;

      Task DownloadAsync(string saveToFilePath, string downloadUrl, long downloadSize, CancellationToken cancellationToken);
   }
}
