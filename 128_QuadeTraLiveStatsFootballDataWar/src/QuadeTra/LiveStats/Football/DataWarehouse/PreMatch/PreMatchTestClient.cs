/*
 * Football variant of the shared test client. It passes the fixed string "football" to the base
 * along with the caller's URI and timeout.
 */
using System;
using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch
{
    public sealed class PreMatchTestClient : PreMatchTestClientBase
    {
        public PreMatchTestClient(Uri baseUri, TimeSpan timeout)
            : base(baseUri, "football", timeout)
        {
        }
    }
}
