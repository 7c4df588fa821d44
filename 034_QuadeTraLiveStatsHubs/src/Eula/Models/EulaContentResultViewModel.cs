/*
 * Wire model returned by GetEula, holding the agreement text and whether agreement is needed. Both
 * members are required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Eula.Models;

[DataContract]
public class EulaContentResultViewModel
{
    [DataMember(IsRequired = true, Name = "eulaContent")]
    public string EulaContent { get; set; }

    [DataMember(IsRequired = true, Name = "eulaAgreementRequired")]
    public bool EulaAgreementRequired { get; set; }
}
