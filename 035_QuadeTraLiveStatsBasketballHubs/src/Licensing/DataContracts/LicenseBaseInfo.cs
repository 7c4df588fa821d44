/*
 * Turns a locally stored license into a serializable summary record. The constructor copies the
 * key, name, personal and testing flags, expiry and availability, and the data contract marks key,
 * name and both flags as required.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseBaseInfo
    {
        /// <summary>
        /// The storage license must not be null, because its fields are read directly with no
        /// check.
        /// </summary>
        public LicenseBaseInfo(LocalStorage.Licenses.License storageLicense)
        {
            Key = storageLicense.LicenseKey;
            Name = storageLicense.Name;
            IsPersonal = storageLicense.IsPersonal;
            IsTesting = storageLicense.IsTesting;
            ExpiryDate = storageLicense.ExpiresAt;
            IsAvailable = storageLicense.IsAvailable;
        }

        [DataMember(IsRequired = true, Name = "key")] public string Key { get; set; }

        [DataMember(IsRequired = true, Name = "name")] public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "isPersonal")] public bool IsPersonal { get; set; }

        [DataMember(IsRequired = true, Name = "isTesting")] public bool IsTesting { get; set; }

        [DataMember(Name = "expiryDate")] public DateTime ExpiryDate { get; set; }
        [DataMember(Name = "isAvailable")] public bool? IsAvailable { get; set; }
    }
}
