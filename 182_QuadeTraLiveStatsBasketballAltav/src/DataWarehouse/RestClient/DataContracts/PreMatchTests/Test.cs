/*
 * Records one executed pre-match test, holding its type, optional value and result.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Test
    {
        [DataMember(Name = "testType")]
        public TestType Type { get; set; }

        /// <summary>
        /// EmitDefaultValue set to false leaves testValue out of the output when Value is null.
        /// </summary>
        [DataMember(Name = "testValue", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "testResult")]
        public TestResult Result { get; set; }
    }
}
