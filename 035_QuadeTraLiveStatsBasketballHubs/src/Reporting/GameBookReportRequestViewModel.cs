/*
 * Defines the game book request, which takes the ALTAVAN request and adds extra report types and a
 * play-by-play configuration. It also defines a separate model that pairs the default and the
 * additional report type lists.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    /// <summary>
    /// Inherits the ALTAVAN request shape and adds extra report types on top of the default set.
    /// </summary>
    [DataContract]
    public class GameBookReportRequestViewModel : AltavanReportRequestViewModel
    {
        [DataMember(Name = "additionalReportTypes")]
        public ReportType[] AdditionalReportTypes { get; set; }

        [DataMember(Name = "configuration")]
        public PlayByPlayConfigurationViewModel Configuration { get; set; }
    }

    /// <summary>
    /// Carries two separate lists, so a caller can tell the default report types apart from the
    /// extra ones.
    /// </summary>
    [DataContract]
    public class GameBookReportTypesModel
    {
        [DataMember(Name = "defaultReportTypes")]
        public ReportType[] DefaultReportTypes { get; set; }

        [DataMember(Name = "additionalReportTypes")]
        public ReportType[] AdditionalReportTypes { get; set; }
    }
}
