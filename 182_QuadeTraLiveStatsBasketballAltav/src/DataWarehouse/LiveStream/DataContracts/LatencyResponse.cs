/*
 * Data contract for a latency response, adding a timestamp and a numeric value to MessageBase and
 * pinning the type name.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    
    [DataContract]
    class LatencyResponse : MessageBase
    {
        [DataMember(Name = "timestamp")]
        public int Timestamp { get; set; }
        
        [DataMember(Name = "number")]
        public double Number { get; set; }

        [DataMember(Name="type")]
        public override string Type
        {
            // The empty setter lets deserializers assign "type" without effect, so the value
            // always reads "latencyresponse".
            get { return "latencyresponse"; }
            set {}
        }
        
        public override string ToString()
        {
            // With Number 3.5 and Timestamp 100 this gives "latencyresponse, number:3.5, ts:100",
            // since the base ToString returns Type.
            return $"{base.ToString()}, number:{Number}, ts:{Timestamp}";
        }
    }
}
