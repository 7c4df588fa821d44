/*
 * Report request that adds a FIBA box score configuration, carried under the data member name
 * "configuration", to the inherited base request fields.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    [DataContract]
    public class FibaBoxScoreReportRequestViewModel : ReportRequestViewModel
    {
        [DataMember(Name = "configuration")]
        public FibaBoxScoreConfigurationViewModel Configuration { get; set; }
    }
}
