/*
 * Builds a personal license for a given key. It turns on every LicenseOptionName value except an
 * excluded set: each remaining enum value becomes a "yes" option, and the list goes through the
 * LicenseOptions list constructor. GetMatch supplies no match for any fixture.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
    using LicenseOption = QuadeTra.LiveStats.License.Contracts.V1.LicenseOption;

    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class PersonalLicenseInfo : LicenseDetailedInfo
    {
        public PersonalLicenseInfo(string licenseKey)
        {
            LicenseKey = licenseKey;
            IsPersonal = true;
            LicenseOptions = new LicenseOptions(GetLicenseOptions());
        }

        /// <summary>
        /// Enum values with negative names, such as TurnoverLocationNotRequired, are turned on as
        /// well unless excluded. In that case the list constructor sets the matching location
        /// requirement to false.
        /// </summary>
        private LicenseOption[] GetLicenseOptions()
        {
            return Enum
                .GetValues(typeof(LicenseOptionName)).Cast<LicenseOptionName>()
                .Except(GetExcludedLicenseOptions())
                .Select(val => new LicenseOption {Name = val.ToString(), Value = "yes"})
                .ToArray();
        }

        /// <summary>
        /// Always returns null, so a personal license yields no Match whatever fixtureId is passed.
        /// </summary>
        public override QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts.Match GetMatch(string fixtureId)
        {
            return null;
        }
    }
}
