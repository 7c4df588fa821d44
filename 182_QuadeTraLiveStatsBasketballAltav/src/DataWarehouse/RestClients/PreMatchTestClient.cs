/*
 * Builds the shared test client for basketball and passes the address and timeout through
 * unchanged.
 */
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients
{
    public sealed class PreMatchTestClient : PreMatchTestClientBase
    {
        public PreMatchTestClient(Uri serviceUri, TimeSpan timeout) : base(serviceUri, "basketball", timeout) { }
    }
}
