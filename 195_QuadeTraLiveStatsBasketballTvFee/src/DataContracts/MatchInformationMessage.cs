/*
 * Defines the match information message and its five sections: competition, venue, league, match
 * and pool. Each section is a data contract serialized under the camel-case names in its
 * DataMember attributes. The message constructor creates every section, and every section
 * constructor sets its strings to empty, so a fresh message is fully populated before any data
 * arrives. Two Update paths fill it, one from a GeneralGameInfoDto and one from a MatchInformation
 * model, and each hands off to per-section Update methods that mostly write different properties.
 * Clone copies the message top-down and gives the copy its own section objects, so edits to one do
 * not reach the other.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;
using QuadeTra.LiveStats.Basketball.TvFeed.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    /// <summary>
    /// Root of the message. The sections are settable, so a caller may swap one out. Clone
    /// tolerates a null section, but the Update methods expect every section they touch to be
    /// present.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MatchInformationMessageCompetition))]
    [KnownType(typeof(MatchInformationMessageVenue))]
    [KnownType(typeof(MatchInformationMessageLeague))]
    [KnownType(typeof(MatchInformationMessageMatch))]
    [KnownType(typeof(MatchInformationMessagePool))]
    [MessageType("matchInformation")]
    public class MatchInformationMessage : MessageBase
    {
        [DataMember(Name = "competition")]
        public MatchInformationMessageCompetition Competition { get; set; }

        [DataMember(Name = "venue")]
        public MatchInformationMessageVenue Venue { get; set; }

        [DataMember(Name = "league")]
        public MatchInformationMessageLeague League { get; set; }

        [DataMember(Name = "match")]
        public MatchInformationMessageMatch Match { get; set; }

        [DataMember(Name = "pool")]
        public MatchInformationMessagePool Pool { get; set; }

        /// <summary>
        /// Creates every section up front so the Update methods can write into them directly, and
        /// an unfilled message still serializes each section as an object rather than null.
        /// </summary>
        public MatchInformationMessage()
        {
            Competition = new MatchInformationMessageCompetition();
            Venue = new MatchInformationMessageVenue();
            League = new MatchInformationMessageLeague();
            Match = new MatchInformationMessageMatch();
            Pool = new MatchInformationMessagePool();
        }

        /// <summary>
        /// MemberwiseClone copies all fields, including any inherited from MessageBase, along with
        /// the section references. Each section is then replaced by its own Clone, so a null
        /// section stays null and the copy holds none of the source's section objects.
        /// </summary>
        public MatchInformationMessage Clone()
        {
            var msg = (MatchInformationMessage) MemberwiseClone();

            msg.Competition = Competition?.Clone();
            msg.Venue = Venue?.Clone();
            msg.League = League?.Clone();
            msg.Match = Match?.Clone();
            msg.Pool = Pool?.Clone();

            return msg;
        }

        /// <summary>
        /// Fills the competition name, the match time, number and external id, and the venue names
        /// and location from the DTO. League and Pool are left unchanged. gameDetails must be
        /// non-null, because it is passed straight to section Updates that read its members.
        /// </summary>
        public void Update(GeneralGameInfoDto gameDetails)
        {
            Competition.Update(gameDetails);
            Match.Update(gameDetails);
            Venue.Update(gameDetails);
        }

        /// <summary>
        /// Applies the model's competition, match, venue and league parts. A null model leaves the
        /// message unchanged, and each section Update also ignores a null part. Pool is not touched
        /// here either.
        /// </summary>
        public void Update(MatchInformation gameDetails)
        {
            if (gameDetails != null)
            {
                Competition.Update(gameDetails.Competition);
                Match.Update(gameDetails.Match);
                Venue.Update(gameDetails.Venue);
                League.Update(gameDetails.League);
            }
        }
    }

    /// <summary>
    /// Competition section. Both Update overloads write CompetitionName, so whichever runs last
    /// decides the name.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CompetitionStandard))]
    [KnownType(typeof(CompetitionGender))]
    [KnownType(typeof(CompetitionAgeGroup))]
    public class MatchInformationMessageCompetition
    {
        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionAbbrev")]
        public string CompetitionAbbreviation { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "competitionAbbrevInternational")]
        public string CompetitionAbbreviationInternational { get; set; }

        [DataMember(Name = "standard")]
        public CompetitionStandard Standard { get; set; }

        [DataMember(Name = "competitionId")]
        public int CompetitionId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        [DataMember(Name = "gender")]
        public CompetitionGender Gender { get; set; }

        [DataMember(Name = "year")]
        public int Year { get; set; }

        [DataMember(Name = "ageGroup")]
        public CompetitionAgeGroup AgeGroup { get; set; }

        [DataMember(Name = "logo")]
        public Image Logo { get; set; }

        /// <summary>
        /// Strings start empty until an Update assigns them. The enums, CompetitionId and Year keep
        /// their zero defaults, and Logo stays null.
        /// </summary>
        public MatchInformationMessageCompetition()
        {
            CompetitionName = "";
            CompetitionAbbreviation = "";
            CompetitionNameInternational = "";
            CompetitionAbbreviationInternational = "";
            ExternalId = "";
            Twitter = "";
        }

        /// <summary>
        /// Strings, numbers and enums are already copied by MemberwiseClone. Logo is the only
        /// object member, so it gets its own Clone, and a null Logo stays null.
        /// </summary>
        public MatchInformationMessageCompetition Clone()
        {
            var com = (MatchInformationMessageCompetition) MemberwiseClone();

            com.Logo = Logo?.Clone();

            return com;
        }

        /// <summary>
        /// A null argument returns before any write. Otherwise every other field is overwritten,
        /// with strings taking the source values as they are, including null. Logo is not assigned
        /// here and keeps its previous value.
        /// </summary>
        public void Update(Competition competitionDetails)
        {
            if (competitionDetails == null)
                return;

            CompetitionName = competitionDetails.CompetitionName;
            CompetitionAbbreviation = competitionDetails.CompetitionAbbrev;
            CompetitionNameInternational = competitionDetails.CompetitionNameInternational;
            CompetitionAbbreviationInternational = competitionDetails.CompetitionAbbrevInternational;
            CompetitionId = competitionDetails.CompetitionId;
            ExternalId = competitionDetails.ExternalId;
            Twitter = competitionDetails.Twitter;
            Year = competitionDetails.Year ?? 0;
            // Each optional enum goes through Translate and is then cast to the contract enum.
            // When the source value is null, the ?? yields 0, so a null Gender, for example, gives
            // (CompetitionGender)0.
            Standard = (CompetitionStandard) (competitionDetails.Standard?.Translate() ?? 0);
            Gender = (CompetitionGender) (competitionDetails.Gender?.Translate() ?? 0);
            AgeGroup = (CompetitionAgeGroup) (competitionDetails.AgeGroup?.Translate() ?? 0);
        }

        /// <summary>
        /// Writes only CompetitionName and expects a non-null DTO. Every other competition field
        /// keeps its value.
        /// </summary>
        public void Update(GeneralGameInfoDto gameDetails)
        {
            CompetitionName = gameDetails.CompetitionName;
        }
    }

    /// <summary>
    /// League section. It is filled only from the MatchInformation model and has no DTO overload.
    /// </summary>
    [DataContract]
    [KnownType(typeof(LeagueGeographicRegion))]
    public class MatchInformationMessageLeague
    {
        [DataMember(Name = "leagueName")]
        public string LeagueName { get; set; }

        [DataMember(Name = "leagueAbbrev")]
        public string LeagueAbbreviation { get; set; }

        [DataMember(Name = "leagueNameInternational")]
        public string LeagueNameInternational { get; set; }

        [DataMember(Name = "leagueAbbrevInternational")]
        public string LeagueAbbreviationInternational { get; set; }

        [DataMember(Name = "leagueId")]
        public int LeagueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "geographicRegion")]
        public LeagueGeographicRegion GeographicRegion { get; set; }

        [DataMember(Name = "logo")]
        public Image Logo{ get; set; }

        public MatchInformationMessageLeague()
        {
            LeagueName = "";
            LeagueAbbreviation = "";
            LeagueNameInternational = "";
            LeagueAbbreviationInternational = "";
            ExternalId = "";
            CountryCode = "";
            CountryCodeIoc = "";
            Country = "";
        }

        /// <summary>
        /// As with the competition, Logo is the only object member and is cloned separately.
        /// </summary>
        public MatchInformationMessageLeague Clone()
        {
            var league = (MatchInformationMessageLeague)MemberwiseClone();

            league.Logo = Logo?.Clone();

            return league;
        }

        /// <summary>
        /// Null input leaves the section unchanged. LeagueId is not assigned here, so it keeps
        /// whatever value it had.
        /// </summary>
        public void Update(League leagueDetails)
        {
            if (leagueDetails == null)
                return;
            LeagueName = leagueDetails.LeagueName;
            LeagueAbbreviation = leagueDetails.LeagueAbbrev;
            LeagueNameInternational = leagueDetails.LeagueNameInternational;
            LeagueAbbreviationInternational = leagueDetails.LeagueAbbrevInternational;
            ExternalId = leagueDetails.ExternalId;
            CountryCode = leagueDetails.CountryCode;
            CountryCodeIoc = leagueDetails.CountryCodeIoc;
            Country = leagueDetails.Country;
            // A null region becomes (LeagueGeographicRegion)0 through the ?? fallback.
            GeographicRegion = (LeagueGeographicRegion)(leagueDetails.GeographicRegion?.Translate() ?? 0);
            // Unlike the competition Update, this one also replaces Logo, taking whatever
            // Translate returns for the source logo.
            Logo = leagueDetails.Logo.Translate();
        }
    }

    /// <summary>
    /// Match section. The DTO overload and the Match overload write disjoint sets of properties, so
    /// both are needed for a fully filled section, and they can run in either order.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MatchType))]
    public class MatchInformationMessageMatch
    {
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        [DataMember(Name = "twitterHashtag")]
        public string TwitterHashtag { get; set; }

        [DataMember(Name = "matchId")]
        public int  MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string Externalid { get; set; }

        public MatchInformationMessageMatch()
        {
            MatchTime = "";
            MatchName = "";
            PhaseName = "";
            RoundDescription = "";
            RoundNumber = "";
            TwitterHashtag = "";
            Externalid = "";
        }

        /// <summary>
        /// Every member is a string, a number or an enum, so MemberwiseClone alone gives an
        /// independent copy.
        /// </summary>
        public MatchInformationMessageMatch Clone()
        {
            return (MatchInformationMessageMatch)MemberwiseClone();
        }

        public void Update(GeneralGameInfoDto gameDetails)
        {
            // A null ScheduledOn gives an empty MatchTime rather than null. Otherwise the date is
            // formatted by the ToDataContractFormat extension.
            MatchTime = gameDetails.ScheduledOn?.ToDataContractFormat() ?? "";
            // A missing Number becomes 0.
            MatchNumber = gameDetails.Number ?? 0;
            Externalid = gameDetails.ExternalId;
        }

        public void Update(Match matchDetails)
        {
            if (matchDetails == null)
                return;
            // A null MatchType maps to (MatchType)0. Likewise, a null PoolNumber becomes 0 a few
            // lines below.
            MatchType = (MatchType)(matchDetails.MatchType?.Translate() ?? 0);
            MatchName = matchDetails.MatchName;
            PhaseName = matchDetails.PhaseName;
            PoolNumber = matchDetails.PoolNumber ?? 0;
            RoundDescription = matchDetails.RoundDescription;
            RoundNumber = matchDetails.RoundNumber;
            TwitterHashtag = matchDetails.TwitterHashTag;
            MatchId = matchDetails.MatchId;
        }
    }

    /// <summary>
    /// Pool section. No Update method here writes it, so it keeps its constructor values unless a
    /// caller sets its properties directly.
    /// </summary>
    [DataContract]
    public class MatchInformationMessagePool
    {
        [DataMember(Name = "poolName")]
        public string PoolName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        public MatchInformationMessagePool()
        {
            PoolName = "";
            ExternalId = "";
        }

        /// <summary>
        /// MemberwiseClone is enough, because every member is a string or an int.
        /// </summary>
        public MatchInformationMessagePool Clone()
        {
            return (MatchInformationMessagePool)MemberwiseClone();
        }
    }

    /// <summary>
    /// Venue section. The DTO overload sets the names, country, suburb and surface, while the Venue
    /// overload sets codes, ids, country codes, coordinates, capacity and time zone, so the two
    /// never overlap.
    /// </summary>
    [DataContract]
    public class MatchInformationMessageVenue
    {
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        [DataMember(Name = "venueCode")]
        public string VenueCode { get; set; }

        [DataMember(Name = "venueNickname")]
        public string VenueNickname { get; set; }

        [DataMember(Name = "venueId")]
        public string VenueId { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "venueCodeInternational")]
        public string VenueCodeInternational { get; set; }

        [DataMember(Name = "venueNicknameInternational")]
        public string VenueNicknameInternational{ get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "suburb")]
        public string Suburb { get; set; }

        [DataMember(Name = "latitude")]
        public double Latitude { get; set; }

        [DataMember(Name = "longitude")]
        public double Longitude { get; set; }

        [DataMember(Name = "surfaceName")]
        public string SurfaceName { get; set; }

        [DataMember(Name = "seatingCapacity")]
        public int SeatingCapacity { get; set; }

        [DataMember(Name = "timezone")]
        public string Timezone { get; set; }

        public MatchInformationMessageVenue()
        {
            VenueName = "";
            VenueCode = "";
            VenueNickname = "";
            VenueId = "";
            VenueNameInternational = "";
            VenueCodeInternational = "";
            VenueNicknameInternational = "";
            ExternalId = "";
            CountryCode = "";
            CountryCodeIoc = "";
            Country = "";
            Suburb = "";
            SurfaceName = "";
            Timezone = "";
        }

        /// <summary>
        /// Every member is a string or a number, so a shallow copy is independent.
        /// </summary>
        public MatchInformationMessageVenue Clone()
        {
            return (MatchInformationMessageVenue)MemberwiseClone();
        }

        /// <summary>
        /// Expects a non-null DTO. City is stored as Suburb and Court as SurfaceName.
        /// </summary>
        public void Update(GeneralGameInfoDto gameDetails)
        {
            VenueName = gameDetails.Venue;
            VenueNameInternational = gameDetails.VenueNameInternational;
            Country = gameDetails.Country;
            Suburb = gameDetails.City;
            SurfaceName = gameDetails.Court;
        }

        /// <summary>
        /// Null input returns without any writes.
        /// </summary>
        public void Update(Venue venueDetails)
        {
            if (venueDetails == null)
                return;
            VenueCode = venueDetails.VenueCode;
            VenueNickname = venueDetails.VenueNickname;
            // VenueId is held as a string, so the source id is converted with ToString.
            VenueId = venueDetails.VenueId.ToString();
            VenueCodeInternational = venueDetails.VenueCodeInternational;
            VenueNicknameInternational = venueDetails.VenueNicknameInternational;
            ExternalId = venueDetails.ExternalId;
            CountryCode = venueDetails.CountryCode;
            CountryCodeIoc = venueDetails.CountryCodeIoc;
            Latitude = venueDetails.Latitude;
            Longitude = venueDetails.Longitude;
            SeatingCapacity = venueDetails.SeatingCapacity;
            Timezone = venueDetails.Timezone;
        }
    }
}
