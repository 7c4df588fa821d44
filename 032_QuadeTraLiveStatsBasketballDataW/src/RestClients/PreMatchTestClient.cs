/*
 * Passes the fixed string "basketball" to the base client, so callers supply only the service URI
 * and timeout.
 */
using System;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients
{
    public sealed class PreMatchTestClient : PreMatchTestClientBase
    {
        public PreMatchTestClient(Uri serviceUri, TimeSpan timeout)
            : base(serviceUri, "basketball", timeout)
        {
        }
    }
}
