/*
 * An abstract base for personal licenses. It stores the key and marks the license as personal. It
 * grants every LicenseOptionName value except those a subclass excludes, giving each the value
 * "yes", which LicenseOptions counts as granted. GetMatch returns null for any fixture id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public abstract class PersonalLicenseInfo : LicenseDetailedInfo
    {
        protected abstract IEnumerable<LicenseOptionName> GetExcludedLicenseOptions();

        protected PersonalLicenseInfo(string licenseKey)
        {
            LicenseKey = licenseKey;
            IsPersonal = true;
        }

        /// <summary>
        /// Any option not excluded is granted, so excluding nothing grants
        /// TurnoverLocationNotRequired too, and LicenseOptions then sets TurnoverLocationRequired
        /// to false. Adding an enum value grants it automatically to every subclass that does not
        /// exclude it.
        /// </summary>
        protected IEnumerable<LicenseOption> GetLicenseOptions()
        {
            return Enum.GetValues(typeof(LicenseOptionName)).Cast<LicenseOptionName>()
                .Except(GetExcludedLicenseOptions())
                .Select(val => new LicenseOption() { Name = val, Value = "yes" }).ToArray();
        }

        public override Match GetMatch(string fixtureId)
        {
            return null;
        }
    }
}
