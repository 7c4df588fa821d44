/*
 * Immutable outcome for one version: whether notes were found, the HTML or a failure marker, and
 * the version it belongs to.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
   public class ReleaseNotesResult
   {
      public ReleaseNotesResult(bool isSuccess, string resultHtml, string version)
      {
         IsSuccess = isSuccess;
         ResultHtml = resultHtml;
         Version = version;
      }

      public bool IsSuccess { get; }

      public string ResultHtml { get; }

      public string Version { get; }
   }
}
