/*
 * Fetches a Fixture for a fixture id by exposing the generic base client through
 * IPreMatchDataClient.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients
{
    public sealed class PreMatchDataClient : PreMatchDataClientBase<Fixture>, IPreMatchDataClient
    {
        /// <summary>
        /// Callers supply only the service address and the timeout.
        /// </summary>
        public PreMatchDataClient(Uri serviceUri, TimeSpan timeout) : base(serviceUri, timeout) { }

        /// <summary>
        /// Implemented explicitly, so this method is reached through an IPreMatchDataClient
        /// reference; it passes the id unchanged to base.GetFixture.
        /// </summary>
        Task<Fixture> IPreMatchDataClient.GetFixture(string fixtureId)
        {
            return base.GetFixture(fixtureId);
        }
    }
}
