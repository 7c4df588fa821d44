/*
 * One test outcome in the uploaded suite: its type, an optional value and its result.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class Test
    {
        [DataMember(Name = "testType")]
        public TestType Type { get; set; }

        /// <summary>
        /// EmitDefaultValue set to false drops "testValue" from the output when it is null.
        /// </summary>
        [DataMember(Name = "testValue", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "testResult")]
        public TestResult Result { get; set; }
    }
}
