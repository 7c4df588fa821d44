/*
 * Builds a test client on the shared base, passing the fixed sport string volleyball along with
 * the caller's address and timeout.
 */
using System;
using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch
{
    public sealed class PreMatchTestClient : PreMatchTestClientBase
    {
        public PreMatchTestClient(Uri baseUri, TimeSpan timeout)
            : base(baseUri, "volleyball", timeout)
        {
        }
    }
}
