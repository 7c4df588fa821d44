/*
 * Data contract for the descriptive part of a team entry in the teams message: names, codes, ids,
 * country, website, home flag and logo. The constructor sets every string to empty, so an unfilled
 * detail serializes empty strings rather than nulls. The two Update overloads fill disjoint sets
 * of fields from different sources. The TeamGeneralInfoDtoV2 overload fills the id, names, codes,
 * website and home flag. The TeamDetails overload fills the external id, international reference,
 * country fields and logo. Calling both gives a complete detail, in either order. Clone gives the
 * copy its own logo object.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class TeamsMessageDetail
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        [DataMember(Name = "teamNickname")]
        public string TeamNickname { get; set; }

        [DataMember(Name = "teamCode")]
        public string TeamCode { get; set; }

        [DataMember(Name = "teamCodeLong")]
        public string TeamCodeLong { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        /// <summary>
        /// Nullable with EmitDefaultValue false, so an unset flag is omitted. A set flag is written
        /// as an integer through the converter's Integer style.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool? IsHomeCompetitor { get; set; }

        /// <summary>
        /// Has no default in the constructor. It stays null until the TeamDetails overload of
        /// Update assigns the translated logo.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }

        public TeamsMessageDetail()
        {
            TeamName = "";
            TeamNameInternational = "";
            ExternalId = "";
            InternationalReference = "";
            TeamNickname = "";
            TeamCode = "";
            TeamCodeLong = "";
            TeamCodeInternational = "";
            TeamNicknameInternational = "";
            CountryCode = "";
            CountryCodeIoc = "";
            Country = "";
            Website = "";
        }

        public TeamsMessageDetail Clone()
        {
            // MemberwiseClone copies the strings, the id and the flag. Logo is a reference member,
            // so it is cloned separately, and a null logo stays null.
            var c = (TeamsMessageDetail)MemberwiseClone();
            c.Logo = Logo?.Clone();
            return c;
        }

        public void Update(TeamGeneralInfoDtoV2 teamDetails)
        {
            // A missing stats engine id becomes 0 before the cast to int.
            TeamId = (int)teamDetails.Id.StatsEngineId.GetValueOrDefault();
            // These names, codes and website are copied as given. A null source value therefore
            // replaces the constructor's empty string with null, unlike the other overload, which
            // substitutes empty strings.
            TeamName = teamDetails.Name;
            TeamNameInternational = teamDetails.NameInternational;
            TeamNickname = teamDetails.ShortName;
            TeamNicknameInternational = teamDetails.ShortNameInternational;
            TeamCode = teamDetails.ShortCode;
            TeamCodeLong = teamDetails.LongCode;
            TeamCodeInternational = teamDetails.CodeInternational;
            Website = teamDetails.Website;
            IsHomeCompetitor = EventTranslator.IsHomeCompetitor(teamDetails.TeamAdvantage);
        }

        public void Update(TeamDetails teamDetails)
        {
            // Every string here falls back to an empty string, so this overload never stores a
            // null string.
            ExternalId = (teamDetails.Id.StatsEngineExternalId ?? string.Empty);
            InternationalReference = (teamDetails.InternationalReference ?? string.Empty);
            CountryCode = (teamDetails.CountryCode ?? string.Empty);
            CountryCodeIoc = (teamDetails.CountryCodeIoc ?? string.Empty);
            Country = (teamDetails.Country ?? string.Empty);
            Logo = PreMatchTranslator.Translate(teamDetails.Logo);
        }
    }
}
