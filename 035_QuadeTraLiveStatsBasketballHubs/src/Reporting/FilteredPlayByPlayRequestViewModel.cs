/*
 * Report request that extends the base request with a play-by-play configuration object, read and
 * written under the data member name "configuration".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    [DataContract]
    public class FilteredPlayByPlayRequestViewModel : ReportRequestViewModel
    {
        [DataMember(Name = "configuration")]
        public PlayByPlayConfigurationViewModel Configuration { get; set; }
    }
}
