/*
 * Request that resets test data for a fixture, with an optional ClearDown flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class ResetTestDataRequest : RequestBase
    {
        /// <summary>
        /// A false ClearDown is left out of the serialized output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool ClearDown
        {
            get;
            set;
        }
    }
}
