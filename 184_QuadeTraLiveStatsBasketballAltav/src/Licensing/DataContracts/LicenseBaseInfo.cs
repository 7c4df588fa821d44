/*
 * Flattens a locally stored license into a serializable summary of its key, name, and personal and
 * testing flags. The hub's GetAll returns one of these for each stored license.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseBaseInfo
    {
        [DataMember(IsRequired = true, Name = "key")]
        public string Key { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "isPersonal")]
        public bool IsPersonal { get; set; }

        [DataMember(IsRequired = true, Name = "isTesting")]
        public bool IsTesting { get; set; }

        /// <summary>
        /// Copies the four fields one-for-one and leaves out the stored LicenseData, so the
        /// encrypted payload is not part of this contract.
        /// </summary>
        public LicenseBaseInfo(LocalStorage.Licenses.License storageLicense)
        {
            Key = storageLicense.LicenseKey;
            Name = storageLicense.Name;
            IsPersonal = storageLicense.IsPersonal;
            IsTesting = storageLicense.IsTesting;
        }
    }
}
