/*
 * Report document serialized to JSON with the keys "subject", "body" and "data", holding the full
 * error data.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts
{
    [DataContract]
    public sealed class ErrorReport
    {
        [DataMember(Name = "subject")]
        public string Subject { get; set; }

        [DataMember(Name = "body")]
        public string Body { get; set; }

        [DataMember(Name = "data")]
        public ErrorReportData Data { get; set; }
    }
}
