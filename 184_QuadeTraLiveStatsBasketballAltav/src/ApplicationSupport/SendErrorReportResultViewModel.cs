/*
 * Returns the identifier of a sent error report, serialized as errorReportIdentifier.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.ApplicationSupport
{
    [DataContract]
    public class SendErrorReportResultViewModel
    {
        [DataMember(Name = "errorReportIdentifier")]
        public string ErrorReportIdentifier { get; set; }
    }
}
