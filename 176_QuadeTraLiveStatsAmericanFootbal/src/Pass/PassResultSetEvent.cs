/*
 * Records the result set for a pass, using the shared PassResult type serialized under the key
 * result.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassResultSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "result")]
        public PassResult Result { get; set; }

        public PassResultSetEvent()
        {
        }

        /// <summary>
        /// Stores the result as passed, while the parameterless form leaves it at its default.
        /// </summary>
        public PassResultSetEvent(PassResult result)
        {
            this.Result = result;
        }
    }
}
