/*
 * Downloads a URL to a local file on a background task, streaming through a 2 MB buffer and
 * reporting progress through the ProgressChanged event. DownloadAsync opens the remote stream with
 * WebClient, creates or overwrites the target file, and writes each chunk as it arrives. Progress
 * is a truncated integer percentage of the caller-supplied expected size. The event fires only
 * when that percentage rises, so each percentage value is reported at most once. Exceptions thrown
 * by handlers are logged and swallowed, so they cannot abort the download.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
   public class FileDownloader : IFileDownloader
   {
      private static readonly ILogger Logger = LoggerManager.GetLogger<FileDownloader>();

      public event EventHandler<FileDownloadProgressChangedEventArgs> ProgressChanged;

      public async Task DownloadAsync(string saveToFilePath, string downloadUrl, long downloadSize, CancellationToken cancellationToken)
      {
         // The token passed here only prevents the task from starting if it is already cancelled.
         // Once the task runs, cancellation is seen only by the check inside the read loop.
         await Task.Factory.StartNew(() =>
                                      {
                                         long bytesReadTotal = 0;

                                         Logger.Info("Starting file download. Local Path: {0}, URI: {1}, Download Size: {2}", saveToFilePath, downloadUrl, downloadSize);

                                         using (WebClient client = new WebClient())
                                         {
                                            using (var stream = client.OpenRead(new Uri(downloadUrl)))
                                            using (var fileStream = new System.IO.FileStream(saveToFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                                            {
                                               const int capacity = 1024 * 1024 * 2; // 2MB
                                               var bytes = new byte[capacity];
                                               int current = 0;

                                               int bytesRead;

                                               while ((bytesRead = stream.Read(bytes, 0, bytes.Length)) > 0)
                                               {
                                                  // Checked after each read but before the write, so a
                                                  // cancelled download throws and leaves a partially
                                                  // written file at saveToFilePath, which
                                                  // FileMode.Create has already created.
                                                  cancellationToken.ThrowIfCancellationRequested();

                                                  bytesReadTotal += bytesRead;

                                                  fileStream.Write(bytes, 0, bytesRead); //write the buffer to file system

                                                  // Example: 3,000,000 of 10,000,000 bytes gives 0.3 *
                                                  // 100 = 30. 2,999,999 bytes gives 29.99999, which
                                                  // the cast truncates to 29.
                                                  var percentage = (int)(((double)bytesReadTotal / downloadSize) * 100);

                                                  // current starts at 0, so no event fires until at
                                                  // least 1% is reached, and each later event needs a
                                                  // strictly higher value.
                                                  if (percentage > current)
                                                  {
                                                     current = percentage;
                                                     Logger.Info("Progress Update for MSI file download. Percentage: {0}, Local Save To Path: {1}, MSI URI: {2}, Download Size: {3}",
                                                                 current,
                                                                 saveToFilePath,
                                                                 downloadUrl,
                                                                 downloadSize);

                                                     // Raised on the background download thread, so
                                                     // subscribers that touch thread-bound state must
                                                     // marshal the call themselves.
                                                     RaiseProgressChanged(current, bytesReadTotal, downloadSize);
                                                  }
                                               }
                                            } //file closes automatically
                                         }
                                      }, cancellationToken);
      }

      private void RaiseProgressChanged(int percentage, long bytesReadTotal, long downloadSize)
      {
         try
         {
            ProgressChanged?.Invoke(this, new FileDownloadProgressChangedEventArgs(percentage, bytesReadTotal, downloadSize));
         }
         catch (Exception exception)
         {
            Logger.Error(exception, "Error caused by ProgressChanged handler.");
         }
      }
   }
}
