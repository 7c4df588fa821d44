/*
 * Contract for looking up release notes by one version or by several, returned as a collection.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
   public interface IReleaseNotesProvider
   {
      Task<ReleaseNotesCollection> GetReleaseNotes(string version);

      Task<ReleaseNotesCollection> GetReleaseNotes(string[] versions);
   }
}
