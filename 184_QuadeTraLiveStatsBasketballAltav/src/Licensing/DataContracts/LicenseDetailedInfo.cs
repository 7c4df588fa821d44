using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using AltavelLicenseOptions = QuadeTra.LiveStats.Basketball.Altavel.Domain.LicenseOptions;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseDetailedInfo
    {
        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "licenseKey")]
        public string LicenseKey { get; set; }

        [DataMember(IsRequired = true, Name = "isPersonal")]
        public bool IsPersonal { get; set; }

        [DataMember(IsRequired = true, Name = "isTesting")]
        public bool IsTesting { get; set; }

        [DataMember(IsRequired = true, Name = "licenseOptions")]
        public LicenseOptions LicenseOptions { get; set; }

        [DataMember(IsRequired = true, Name = "matches")]
        public Match[] Matches { get; set; }

        public LicenseDetailedInfo(global::QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.License restLicense, string[] excludedMatchIds = null)
        {
            Name = restLicense.Name;
            LicenseKey = restLicense.LicenseCode;
            // Drops matches whose StreamKey is in excludedMatchIds (a null list keeps all of
            // them), wraps each remaining one in Match and sorts newest first; a null source list
            // leaves Matches null.
            Matches = restLicense.Matches?.Where(m => excludedMatchIds == null || !excludedMatchIds.Contains(m.StreamKey))
                                          .Select(m => new Match(m))
                                          .OrderByDescending(m => m.MatchTimeUtc).ToArray();

            LicenseOptions = new LicenseOptions(restLicense.LicenseOptions);
        }

        public LicenseDetailedInfo(LicenseOptionsDto options)
        {
            if (options != null)
            {
                LicenseOptions = new LicenseOptions(options);
            }
        }

        /// <summary>
        /// Lets derived types start from an empty instance with no source license.
        /// </summary>
        protected LicenseDetailedInfo() { }

        public AltavelLicenseOptions ToDomainOptions()
        {
            return LicenseOptions?.ToDomain(true, true);
        }

        public AltavelLicenseOptions ToDomainOptions(string fixtureId)
        {
            var match = GetMatch(fixtureId);
            var opts = ToDomainOptions();
            if (match == null)
            {
                return opts;
            }

            if (!string.IsNullOrEmpty(match.FooterImageUrl))
            {
                opts.SetReportFooter = false;
            }
            if (!string.IsNullOrEmpty(match.HeaderImageUrl))
            {
                opts.SetReportHeader = false;
            }
            return opts;
        }

        /// <summary>
        /// Compares FixtureId and returns the first hit, or null when Matches is null or nothing
        /// matches; it is virtual, so derived types can replace the lookup.
        /// </summary>
        public virtual Match GetMatch(string fixtureId)
        {
            return Matches?.FirstOrDefault(m => m.FixtureId == fixtureId);
        }
    }
}
