/*
 * Data contract returning the identifier of a sent error report, serialized as
 * errorReportIdentifier.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    [DataContract]
    public class SendErrorReportResultViewModel
    {
        [DataMember(Name = "errorReportIdentifier")]
        public string ErrorReportIdentifier { get; set; }
    }
}
