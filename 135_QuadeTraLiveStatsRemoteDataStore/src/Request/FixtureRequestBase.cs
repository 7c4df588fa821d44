/*
 * Abstract data-contract base that adds a serialized FixtureId to RequestBase for the
 * fixture-scoped request types.
 */
using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public abstract class FixtureRequestBase : RequestBase
    {
        [DataMember]
        public string FixtureId { get; set; }

        protected FixtureRequestBase()
        {
        }
    }

}
