/*
 * Builds the serialized fixture data text for the remote data store from a local game's
 * application version and statistician data together with print settings.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteStorage.Extensions;
using QuadeTra.LiveStats.RemoteStorage.Utils;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    internal static class RemoteDataStoreProvider
    {
        public static string GetFixtureData(LocalGame localGame, PrintSettingsData printSettings)
        {
            // Returns null instead of a payload when none of the three sources has a value; a null
            // local game counts as having neither.
            if (printSettings == null && localGame?.ApplicationVersion == null && localGame?.StatisticianData == null)
            {
                return null;
            }

            var fixtureData = new FixtureData
            {
                ApplicationVersion = localGame?.ApplicationVersion
            };

            if (printSettings != null)
            {
                fixtureData.PrintSettings = printSettings;
            }

            // Converted to the remote storage form; a null game or null statistician data leaves
            // this null.
            fixtureData.StatisticianData = localGame?.StatisticianData?.ToRemoteStorageStatisticianData();

            return RemoteDataStoreSerializer.Serialize(fixtureData);
        }
    }
}
