/*
 * Reports one pre-match test: its type, its state, whether it passed, and optional free-form data.
 * Only "data" may be absent when deserializing; a missing "type", "state" or "passed" throws.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    [DataContract]
    public class Test
    {
        [DataMember(IsRequired = true, Name = "type")]
        public TestType Type { get; set; }

        [DataMember(IsRequired = true, Name = "state")]
        public TestState State { get; set; }

        [DataMember(IsRequired = false, Name = "data")]
        public string Data { get; set; }
        
        [DataMember(IsRequired = true, Name = "passed")]
        public bool Passed { get; set; }
    }
}
