using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    /// <summary>
    /// Adds no members; it is a distinct type for ALTAVAN requests that GameBookReportRequestViewModel
    /// builds on.
    /// </summary>
    [DataContract]
    public class AltavanReportRequestViewModel : ReportRequestViewModel
    {
    }
}
