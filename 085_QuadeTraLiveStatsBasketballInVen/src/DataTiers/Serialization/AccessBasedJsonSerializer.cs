/*
 * Extends the shared JSON message serializer with a contract resolver built from the given access
 * levels. Members and types whose AccessLevel attributes share no level with that list are left
 * out, so each access tier gets its own output.
 */
using System.Reflection;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.Serialization
{
    public class AccessBasedJsonSerializer : JsonMessageSerializer
    {
        public AccessBasedJsonSerializer(AccessLevel[] accesses, params Assembly[] assembliesToScan) : base(assembliesToScan)
        {
            Settings.ContractResolver = new AccessLevelBasedContractResolver(accesses);
        }
    }
}
