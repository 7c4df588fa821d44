/*
 * Performs no lookup and returns an empty collection from both overloads, whatever versions are
 * passed, so the result's IsEmpty is true.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
   public class EmptyReleaseNotesProvider : IReleaseNotesProvider
   {
      public async Task<ReleaseNotesCollection> GetReleaseNotes(string version)
      {
         return await GetReleaseNotes(new[] { version });
      }

      public async Task<ReleaseNotesCollection> GetReleaseNotes(string[] versions)
      {
         return await Task.FromResult(new ReleaseNotesCollection());
      }
   }
}
