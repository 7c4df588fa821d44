/*
 * Page margins that ReportPdfGenerator copies as they are onto the NReco converter. All four
 * properties are required at construction, yet each may be null. DataContract and DataMember let
 * the record take part in data-contract serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Reporting
{
    [DataContract]
    public sealed record PageMargins
    {
        [DataMember]
        public required float? Top { get; init; }

        [DataMember]
        public required float? Bottom { get; init; }

        [DataMember]
        public required float? Left { get; init; }

        [DataMember]
        public required float? Right { get; init; }
    }
}
