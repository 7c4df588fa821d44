/*
 * Specializes the shared pre-match client for football by fixing the result type to Fixture and
 * supplying two JSON converters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch
{
    public sealed class PreMatchDataClient : PreMatchDataClientBase<Fixture>, IPreMatchDataClient
    {
        public PreMatchDataClient(System.Uri baseUri, System.TimeSpan timeout)
            : base(baseUri, timeout)
        {
        }

        /// <summary>
        /// This is a lazy iterator: each enumeration creates fresh converter instances, yielded in
        /// this order.
        /// </summary>
        protected override IEnumerable<JsonConverter> GetJsonConverters() {
            yield return new Core.Serialization.TolerantStringEnumConverter();
            yield return new Core.Serialization.BooleanJsonConverter();
        }

        /// <summary>
        /// The explicit implementation maps the interface call onto the base GetFixture, so callers
        /// holding IPreMatchDataClient get the base method's result.
        /// </summary>
        Task<Fixture> IPreMatchDataClient.GetFixture(string fixtureId)
        {
            return base.GetFixture(fixtureId);
        }
    }
}
