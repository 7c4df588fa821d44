/*
 * Holds the client's settings: an application key and whether hash checks are enforced.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.V1
{
    /// <summary>
    /// Excluded from code coverage; it has no logic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class RemoteDataStoreClientOptions
    {
        public string ApplicationKey
        {
            get;
            set;
        }

        public bool IsHashCheckEnforced
        {
            get;
            set;
        }
    }
}
