/*
 * Summary of one license returned by LicensingHub.GetAll and extended by the detailed model. Key,
 * name and the personal flag are marked required for serialization. ExpiryDate is non-nullable, so
 * a license with no expiry carries DateTime.MinValue, while IsAvailable may be null.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Hubs.Licensing.Models
{
    [DataContract]
    public class LicenseBaseInfo
    {
        [DataMember(IsRequired = true, Name = "key"), UsedImplicitly]
        public string Key { get; set; }

        [DataMember(IsRequired = true, Name = "name"), UsedImplicitly]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "isPersonal"), UsedImplicitly]
        public bool IsPersonal { get; set; }

        [DataMember(Name = "expiryDate"), UsedImplicitly]
        public DateTime ExpiryDate { get; set; }

        [DataMember(Name = "isAvailable"), UsedImplicitly]
        public bool? IsAvailable { get; set; }
    }
}
