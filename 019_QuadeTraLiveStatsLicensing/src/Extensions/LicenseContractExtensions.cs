/*
 * Converts license payloads from two wire formats, the V1 contract and the obsolete one, into the
 * Models types. Each format has its own chain of overloads. ToModelLicense maps the top level and
 * calls ToModelMatch for every fixture or match and ToModelLicenseOption for every option.
 * ToModelMatch in turn calls ToModelImage for every image. V1 carries option names and image types
 * as strings, which ToEnum turns into enum members through their EnumMember values; the obsolete
 * format already holds the enums. The static type of the argument decides which chain runs.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Licensing.Contracts;

namespace QuadeTra.LiveStats.Licensing.Extensions
{
    public static class LicenseContractExtensions
    {
        /// <summary>
        /// A null payload yields null instead of throwing. The ! operators on the string fields
        /// only silence nullable warnings, so a null field is still copied as null.
        /// </summary>
        public static Models.License? ToModelLicense(this License.Contracts.V1.LicenseData? value)
        {
            if (value == null)
            {
                return null;
            }

            // IsPersonal is fixed to false because V1 has no such field, and IsAvailable is left
            // unset. ToArray materializes the mapped fixtures and options as new arrays.
            var result = new Models.License
            {
                Sport = value.Sport!,
                Product = value.Product!,
                Name = value.Name!,
                LicenseCode = value.LicenseCode!,

                ExpiryDate = value.ExpiryDate,
                GenerationDate = value.GenerationDate,
                IsPersonal = false, // This concept no longer exists in the updated contract,
                Matches = value.Fixtures.Select(x => x.ToModelMatch()).ToArray(),
                LicenseOptions = value.LicenseOptions.Select(x => x.ToModelLicenseOption()).ToArray(),
            };

            return result;
        }

        
        
        /// <summary>
        /// Copies the fixture's three identifiers into a new Id object. StartTimeUtc is normalized
        /// with ToUtcKind, while StartTime is copied unchanged.
        /// </summary>
        public static Models.Match ToModelMatch(this License.Contracts.V1.FixtureMetadata value)
        {
            var result = new Models.Match
            {
                Id = new()
                {
                    QuadeTraId = value.Id.QuadeTraId,
                    StatsEngineId = value.Id.StatsEngineId,
                    StatsEngineExternalId = value.Id.StatsEngineExternalId,
                },
                StreamKey = value.StreamKey,
                Number = value.Number!,
                Name = value.Name!,
                MatchTime = value.StartTime,
                MatchTimeUtc = value.StartTimeUtc.ToUtcKind(),
                VenueName = value.VenueName!,
                CompetitionName = value.CompetitionName!,
                CompetitionNameInternational = value.CompetitionNameInternational!,
                HomeTeamName = value.HomeTeamName!,
                AwayTeamName = value.AwayTeamName!,
                HomeTeamCode = value.HomeTeamCode!,
                AwayTeamCode = value.AwayTeamCode!,
                HomeTeamNameInternational = value.HomeTeamNameInternational!,
                AwayTeamNameInternational = value.AwayTeamNameInternational!,
                HomeTeamCodeInternational = value.HomeTeamCodeInternational!,
                AwayTeamCodeInternational = value.AwayTeamCodeInternational!,
                
                Images = value.Images.Select(x => x.ToModelImage()).ToArray(),
            };

            return result;
        }

        /// <summary>
        /// The V1 name is a string. ToEnum maps "allowchange_rulesets" to AllowChangeRulesets, and
        /// any string matching no EnumMember Value to Unspecified.
        /// </summary>
        public static Models.LicenseOption ToModelLicenseOption(this License.Contracts.V1.LicenseOption value)
            => new()
            {
                Value = value.Value!,
                Name = value.Name.ToEnum<LicenseOptionName>()
            };

        /// <summary>
        /// Type is a string: "HEADER" or "footer" gives Header or Footer, and any other text gives
        /// Unspecified.
        /// </summary>
        public static Models.Image ToModelImage(this License.Contracts.V1.Image value)
            => new()
            {
                Url = value.Url,
                Position = value.Type.ToEnum<ImagePosition>()
            };


#region Obsoletes
        /// <summary>
        /// Mirrors the V1 mapping, except that the obsolete payload supplies IsPersonal and
        /// IsAvailable, so both are carried over.
        /// </summary>
        public static Models.License? ToModelLicense(this Contracts.Obsoletes.LicenseData? value)
        {
            if (value == null)
            {
                return null;
            }

            var result = new Models.License
            {
                Sport = value.Sport,
                Product = value.Product,
                Name = value.Name,
                LicenseCode = value.LicenseCode,

                ExpiryDate = value.ExpiryDate,
                GenerationDate = value.GenerationDate,
                IsPersonal = value.IsPersonal,
                IsAvailable = value.IsAvailable,
                Matches = value.Matches.Select(x => x.ToModelMatch()).ToArray(),
                LicenseOptions = value.LicenseOptions.Select(x => x.ToModelLicenseOption()).ToArray(),
            };

            return result;
        }

        /// <summary>
        /// The older format has no QuadeTra identifier, so QuadeTraId is always null for matches
        /// mapped here.
        /// </summary>
        public static Models.Match ToModelMatch(this Contracts.Obsoletes.Match value)
        {
            // QuadeTraId is set explicitly to null because this format carries no such identifier.
            var result = new Models.Match
            {
                Id = new()
                {
                    QuadeTraId = null,
                    StatsEngineId = value.MatchId,
                    StatsEngineExternalId = value.ExternalId,
                },
                StreamKey = value.StreamKey,
                Number = value.MatchNumber,
                Name = value.MatchName,
                MatchTime = value.MatchTime,
                MatchTimeUtc = value.MatchTimeUtc.ToUtcKind(),
                VenueName = value.VenueName,
                CompetitionName = value.CompetitionName,
                CompetitionNameInternational = value.CompetitionNameInternational,
                HomeTeamName = value.HomeTeamName,
                AwayTeamName = value.AwayTeamName,
                HomeTeamCode = value.HomeTeamCode,
                AwayTeamCode = value.AwayTeamCode,
                HomeTeamNameInternational = value.HomeTeamNameInternational,
                AwayTeamNameInternational = value.AwayTeamNameInternational,
                HomeTeamCodeInternational = value.HomeTeamCodeInternational,
                AwayTeamCodeInternational = value.AwayTeamCodeInternational,
                
                Images = value.Images.Select(x => x.ToModelImage()).ToArray(),
            };

            return result;
        }
        
        /// <summary>
        /// Name is already a LicenseOptionName here, so no string matching takes place.
        /// </summary>
        public static Models.LicenseOption ToModelLicenseOption(this Contracts.Obsoletes.LicenseOption value)
            => new()
            {
                Value = value.Value!,
                Name = value.Name,
            };

        public static Models.Image ToModelImage(this Contracts.Obsoletes.Image value)
            => new()
            {
                Url = value.Url,
                Position = value.Position,
            };
#endregion
        
        /// <summary>
        /// Walks the public static fields of TEnum, which are its members, in declaration order. It
        /// returns the first member whose EnumMember Value equals the input, ignoring case. Members
        /// without a Value are never matched, so a bare member name is not accepted. Null, empty or
        /// unmatched input returns default(TEnum). Example: "Footer" equals "FOOTER" under
        /// OrdinalIgnoreCase, so the result is ImagePosition.Footer.
        /// </summary>
        internal static TEnum ToEnum<TEnum>(this string value) where TEnum : Enum
        {
            foreach (var field in typeof(TEnum).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                var attribute = Attribute.GetCustomAttribute(field,
                    typeof(System.Runtime.Serialization.EnumMemberAttribute)) as System.Runtime.Serialization.EnumMemberAttribute;
                if (attribute?.Value != null && attribute.Value.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    // GetValue(null) reads the static field, which yields the member's boxed
                    // value, and the cast unboxes it to TEnum.
                    var fieldValue = field.GetValue(null);
                    if (fieldValue != null)
                    {
                        return (TEnum)fieldValue;
                    }
                }
            }

            // For an enum, default is the zero value rather than null, and the ! only suppresses
            // the nullable warning.
            return default!;
        }
    }
}
