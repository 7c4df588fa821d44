/*
 * Records the chosen vendor, vendor sport and vendor configuration, each as an id paired with a
 * name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class SelectedScoreConnectConfigurations
{
    [DataMember(Name = "vendorId")] public int VendorId { get; set; }
    [DataMember(Name = "vendorName")] public string VendorName { get; set; }
    [DataMember(Name = "vendorSportId")] public int VendorSportId { get; set; }
    [DataMember(Name = "vendorSportName")] public string VendorSportName { get; set; }
    /// <summary>
    /// The sport code is the only nullable field, so it stays null when the payload omits it.
    /// </summary>
    [DataMember(Name = "vendorSportCode")] public int? VendorSportCode { get; set; }
    [DataMember(Name = "vendorConfigurationId")] public int VendorConfigurationId { get; set; }
    [DataMember(Name = "vendorConfigurationName")] public string VendorConfigurationName { get; set; }
}
