/*
 * Lists the features a license enables; whether cloud backup is allowed is the only one modelled.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Models
{
    [DataContract]
    public class LicenseOptions
    {
        [DataMember(Name = "isCloudBackupAllowed")]
        public bool IsCloudBackupAllowed { get; set; }
    }
}
