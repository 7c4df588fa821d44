/*
 * Specializes the generic pre-match data client for Fixture results, passing the base URI and
 * timeout to the base and supplying two JSON converters.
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
        public PreMatchDataClient(Uri baseUri, TimeSpan timeout)
            : base(baseUri, timeout)
        {
        }

        /// <summary>
        /// Each enumeration creates new converter instances, yielded in this fixed order.
        /// </summary>
        protected override IEnumerable<JsonConverter> GetJsonConverters()
        {
            yield return new TolerantStringEnumConverter();
            yield return new BooleanJsonConverter();
        }

        /// <summary>
        /// Callers holding IPreMatchDataClient reach the inherited GetFixture through this explicit
        /// forwarder, which returns the base task unchanged.
        /// </summary>
        Task<Fixture> IPreMatchDataClient.GetFixture(string fixtureId)
        {
            return GetFixture(fixtureId);
        }
    }
}
