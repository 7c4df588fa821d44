/*
 * Fetches fixtures through the generic base client typed to Fixture and supplies two JSON
 * converters through GetJsonConverters. It exposes GetFixture through the interface.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch
{
    public sealed class PreMatchDataClient : PreMatchDataClientBase<Fixture>, IPreMatchDataClient
    {
        public PreMatchDataClient(Uri baseUri, TimeSpan timeout) : base(baseUri, timeout)
        {
        }

        protected override IEnumerable<JsonConverter> GetJsonConverters()
        {
            yield return new TolerantStringEnumConverter();
            yield return new BooleanJsonConverter();
        }

        /// <summary>
        /// Explicit implementation, so the call is reachable through IPreMatchDataClient, and it
        /// simply forwards to the base class's GetFixture.
        /// </summary>
        Task<Fixture> IPreMatchDataClient.GetFixture(string fixtureId)
            => base.GetFixture(fixtureId);
    }
}
