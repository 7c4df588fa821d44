/*
 * Ties the shared pre-match client base to the Fixture type. The service address and timeout go
 * straight to the base constructor.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients
{
    public sealed class PreMatchDataClient : PreMatchDataClientBase<Fixture>, IPreMatchDataClient
    {
        public PreMatchDataClient(Uri serviceUri, TimeSpan timeout) : base(serviceUri, timeout)
        {
        }

        /// <summary>
        /// This is an explicit interface member, so it is reachable only through an
        /// IPreMatchDataClient reference. It passes the fixture id unchanged to the inherited
        /// GetFixture.
        /// </summary>
        Task<Fixture> IPreMatchDataClient.GetFixture(string fixtureId)
        {
            return GetFixture(fixtureId);
        }
    }
}
