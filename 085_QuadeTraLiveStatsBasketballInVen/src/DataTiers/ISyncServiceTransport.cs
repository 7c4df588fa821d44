using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers
{
   /// <summary>
   /// Defines a transport interface for the feed synchronisation service.
   /// </summary>
   public interface ISyncServiceTransport
   {
      /// <summary>
      /// Gets the time of the last system update as ticks.
      /// </summary>
      Task<long> GetLastUpdatedTimeTicks();

      /// <summary>
      /// Gets the licence records to synchronise.
      /// </summary>
      Task<QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense[]> GetDatabaseSyncData();
   }
}
