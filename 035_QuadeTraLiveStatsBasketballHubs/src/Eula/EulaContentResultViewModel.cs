/*
 * Carries the EULA text, and whether agreement is required, to clients under camel-case member
 * names; both members are marked required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Eula
{
    [DataContract]
    public class EulaContentResultViewModel
    {
        [DataMember(Name = "eulaContent", IsRequired = true)]
        public string EulaContent { get; set; }

        [DataMember(Name = "eulaAgreementRequired", IsRequired = true)]
        public bool EulaAgreementRequired { get; set; }
    }
}
