/*
 * Defines the serializable contracts for game-setup updates. Three event types each pair a fixture
 * id with one payload: the general game details, an array of officials, or one team's general info
 * together with its team id. Each class has a parameterless constructor for deserialization and a
 * positional constructor that copies its arguments into the properties, normalising a few values
 * on the way. Wire names come from the DataMember Name strings, so renaming a C# property leaves
 * the serialized shape unchanged, while editing a Name string changes it. PlayerInfoDtoV2 is
 * defined alongside but no event in this file references it.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup
{
    /// <summary>
    /// Pairs a fixture id, stored in the inherited FixtureId, with a single GeneralGameInfoDtoV2
    /// payload.
    /// </summary>
    [DataContract]
    public class GeneralGameDetailsUpdatedEventDtoV2 : EventDto
    {
        [DataMember(Name = "gameDetails")]
        public GeneralGameInfoDtoV2 GameDetails { get; set; }

        public GeneralGameDetailsUpdatedEventDtoV2()
        {
        }

        /// <summary>
        /// Performs no checks, so a null fixtureId or gameDetails is stored as given.
        /// </summary>
        public GeneralGameDetailsUpdatedEventDtoV2(string fixtureId, GeneralGameInfoDtoV2 gameDetails)
        {
            FixtureId = fixtureId;
            GameDetails = gameDetails;
        }
    }

    [DataContract]
    public class GeneralGameInfoDtoV2
    {
        /// <summary>
        /// Backing field for GameNumber; a null value makes the getter fall back to the obsolete
        /// numeric Number.
        /// </summary>
        private string _gameNumber;

        /// <summary>
        /// Still serialized under "number" alongside "gameNumber". The positional constructor never
        /// sets it, so it stays null unless a caller or the deserializer assigns it.
        /// </summary>
        [Obsolete("Use GameNumber instead")]
        [DataMember(Name = "number")]
        public int? Number { get; set; }

        [DataMember(Name = "gameNumber")]
        public string GameNumber
        {
            // Prefers the stored string and otherwise formats Number. With _gameNumber null and
            // Number 12 this returns "12". With both null, the nullable ToString gives an empty
            // string rather than null. Setting GameNumber to null restores the fallback.
            get => _gameNumber ?? Number.ToString();
            set => _gameNumber = value;
        }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "scheduledOn")]
        public DateTime? ScheduledOn { get; set; }

        /// <summary>
        /// The parameterless constructor leaves this null, while the positional constructor always
        /// fills it.
        /// </summary>
        [DataMember(Name = "timeZone")]
        public TimeSpan? TimeZone { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "venue")]
        public string Venue { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "court")]
        public string Court { get; set; }

        /// <summary>
        /// Non-nullable, so a payload without spectatorsCount reads as 0, which cannot be told
        /// apart from a real count of zero.
        /// </summary>
        [DataMember(Name = "spectatorsCount")]
        public int SpectatorsCount { get; set; }

        [DataMember(Name = "gender")]
        public GenderDto Gender { get; set; }

        [DataMember(Name = "leagueAbbreviation")]
        public string LeagueAbbreviation { get; set; }

        /// <summary>
        /// EmitDefaultValue = false omits the member only when it is null, the default of bool?;
        /// false is still written. IsNeutralVenue below has no such setting and is written even
        /// when null.
        /// </summary>
        [DataMember(Name = "isConferenceGame", EmitDefaultValue = false)]
        public bool? IsConferenceGame { get; set; }

        [DataMember(Name = "isNeutralVenue")]
        public bool? IsNeutralVenue { get; set; }

        /// <summary>
        /// The positional constructor overwrites this initial value with its id argument; the
        /// parameterless constructor keeps it.
        /// </summary>
        [DataMember(Name = "id")]
        public Id Id { get; set; } = Id.Empty();

        [DataMember(Name = "gameType")]
        public GameTypeDto GameType { get; set; }

        /// <summary>
        /// Nullable, so a deserialized or default-built instance can hold null here, whereas the
        /// positional constructor always assigns a fixed value.
        /// </summary>
        [DataMember(Name = "courtType")]
        public CourtTypeDto? CourtType { get; set; }

        public GeneralGameInfoDtoV2()
        {

        }

        /// <summary>
        /// The number argument goes to GameNumber, not to the obsolete Number. The optional
        /// timeZone is the last parameter, and there is no parameter for CourtType.
        /// </summary>
        public GeneralGameInfoDtoV2(
            Id id,
            string number,
            string competitionName,
            DateTime? scheduledOn,
            string country,
            string city,
            string venue,
            string court,
            int spectatorsCount,
            string venueNameInternational,
            string competitionNameInternational,
            string leagueAbbreviation,
            bool? isConferenceGame,
            GenderDto gender,
            bool? isNeutralVenue,
            GameTypeDto gameType,
            TimeSpan? timeZone = null)
        {
            Id = id;
            // This uses the GameNumber setter, so a null number leaves the getter falling back to
            // Number, which is still null here, and it yields an empty string.
            GameNumber = number;
            CompetitionName = competitionName;
            ScheduledOn = scheduledOn;
            Country = country;
            City = city;
            Venue = venue;
            Court = court;
            SpectatorsCount = spectatorsCount;
            VenueNameInternational = venueNameInternational;
            CompetitionNameInternational = competitionNameInternational;
            LeagueAbbreviation = leagueAbbreviation;
            IsConferenceGame = isConferenceGame;
            Gender = gender;
            IsNeutralVenue = isNeutralVenue;
            GameType = gameType;
            // A missing timeZone is replaced by the host's local UTC offset at construction time.
            // For example, a host at UTC+02:00 stores 02:00:00, so the result depends on the
            // machine and on daylight-saving time.
            TimeZone = timeZone ?? DateTimeOffset.Now.Offset;
            // The constructor always sets the court type to AltavanDefault, and has no parameter to
            // override it, although the property setter can change it afterwards.
            CourtType = CourtTypeDto.AltavanDefault;
        }
    }

    /// <summary>
    /// One official's identity and display data; each entry of OfficialsUpdatedEventDtoV2.Officials
    /// carries its own IsDeleted flag.
    /// </summary>
    [DataContract]
    public class OfficialInfoDtoV2
    {
        [DataMember(Name = "id")]
        public Id Id { get; set; } = Id.Empty();

        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "surname")]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [DataMember(Name = "officialType")]
        public OfficialTypeDto OfficialType { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }
        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "isDeleted")]
        public bool IsDeleted { get; set; }

        public OfficialInfoDtoV2()
        {

        }

        /// <summary>
        /// Copies each argument straight into its property. NationalityCode and Country have no
        /// parameter, so they stay null unless set through their properties afterwards.
        /// namePronunciation precedes isDeleted, so positional calls must keep that order.
        /// </summary>
        public OfficialInfoDtoV2(Id id, int pno, string name, string surname, string internationalName, string internationalSurname, OfficialTypeDto officialType, string shirtNumber, string tvName, string nickname, string nationalityCodeIoc, string namePronunciation,  bool isDeleted)
        {
            Id = id;
            Pno = pno;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            OfficialType = officialType;
            ShirtNumber = shirtNumber;
            TvName = tvName;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            IsDeleted = isDeleted;
        }
    }

    [DataContract]
    public class OfficialsUpdatedEventDtoV2 : EventDto
    {
        /// <summary>
        /// The constructor stores the array reference it is given without copying, so later changes
        /// to that array show through this event.
        /// </summary>
        [DataMember(Name = "officials")]
        public OfficialInfoDtoV2[] Officials { get; set; }

        public OfficialsUpdatedEventDtoV2()
        {
        }

        public OfficialsUpdatedEventDtoV2(string fixtureId, OfficialInfoDtoV2[] officials)
        {
            FixtureId = fixtureId;
            Officials = officials;
        }
    }

    /// <summary>
    /// Gender here is a plain string, unlike the GenderDto used for the game details.
    /// </summary>
    [DataContract]
    public class PlayerInfoDtoV2
    {
        [DataMember(Name = "id")]
        public Id Id { get; set; } = Id.Empty();

        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "surname")]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [DataMember(Name = "position")]
        public string Position { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        [DataMember(Name = "isActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "height")]
        public string Height { get; set; }

        /// <summary>
        /// SportClass (float?) and Classification (double?) are separate members with different
        /// types and wire names. The constructor takes classification positionally but sportClass
        /// only as an optional trailing argument.
        /// </summary>
        [DataMember(Name = "sportClass")]
        public float? SportClass { get; set; }

        [DataMember(Name = "classification")]
        public double? Classification { get; set; }

        [DataMember(Name = "license")]
        public string License { get; set; }

        [DataMember(Name = "gender")]
        public string Gender { get; set; }

        [DataMember(Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(Name = "dob")]
        public string Dob { get; set; }

        [DataMember(Name = "year")]
        public PlayerYearDto Year { get; set; }

        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        public PlayerInfoDtoV2()
        {

        }

        /// <summary>
        /// Only the first twelve parameters are required. The rest default to null, and year
        /// defaults to PlayerYearDto.NotSpecified, so named arguments are the practical way to set
        /// the later fields.
        /// </summary>
        public PlayerInfoDtoV2(Id id, int pno, string name, string surname, string internationalName, string internationalSurname, string position, string shirtNumber, bool isCaptain, bool isActive, string height, double? classification, string gender = null, string tvName = null, string dob = null, PlayerYearDto year = PlayerYearDto.NotSpecified, string nickname = null, string nationalityCode = null, string nationalityCodeIoc = null, string nationality = null, string namePronunciation = null, string scoreboardName = null, float? sportClass = null, string license = null)
        {
            Id = id;
            Pno = pno;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            // A null position becomes an empty string, so players built here never carry a null
            // Position, though deserialized ones can.
            Position = position ?? string.Empty;
            ShirtNumber = shirtNumber;
            IsCaptain = isCaptain;
            IsActive = isActive;
            Height = height;
            Classification = classification;
            Gender = gender;
            TvName = tvName;
            Dob = dob;
            Year = year;
            Nickname = nickname;
            NationalityCode = nationalityCode;
            NationalityCodeIoc = nationalityCodeIoc;
            Nationality = nationality;
            NamePronunciation = namePronunciation;
            ScoreboardName = scoreboardName;
            SportClass = sportClass;
            License = license;
        }
    }

    /// <summary>
    /// The four win and loss counters are non-nullable ints, so absent values read as 0.
    /// </summary>
    [DataContract]
    public class TeamGeneralInfoDtoV2
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

        [DataMember(Name = "primaryColor")]
        public string PrimaryColor { get; set; }

        [DataMember(Name = "secondaryColor")]
        public string SecondaryColor { get; set; }

        [DataMember(Name = "nameInternational")]
        public string NameInternational { get; set; }

        [DataMember(Name = "shortNameInternational")]
        public string ShortNameInternational { get; set; }

        [DataMember(Name = "codeInternational")]
        public string CodeInternational { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        [DataMember(Name = "competitionWins")]
        public int CompetitionWins { get; set; }

        [DataMember(Name = "competitionLosses")]
        public int CompetitionLosses { get; set; }

        [DataMember(Name = "conferenceWins")]
        public int ConferenceWins { get; set; }

        [DataMember(Name = "conferenceLosses")]
        public int ConferenceLosses { get; set; }

        [DataMember(Name = "teamAdvantage")]
        public TeamAdvantageDto TeamAdvantage { get; set; }

        [DataMember(Name = "id")]
        public Id Id { get; set; } = Id.Empty();

        [DataMember(Name = "isExhibitionGame")]
        public bool IsExhibitionGame { get; set; }

        public TeamGeneralInfoDtoV2()
        {

        }

        public TeamGeneralInfoDtoV2(Id id, string name, string shortName, string longCode, string shortCode, string primaryColor, string secondaryColor, string nameInternational, string shortNameInternational, string codeInternational, string website, int competitionWins, int competitionLosses, int conferenceWins, int conferenceLosses, TeamAdvantageDto teamAdvantage, bool isExhibitionGame)
        {
            Id = id;
            Name = name;
            ShortName = shortName;
            // A null longCode is normalised to an empty string; ShortCode and the other strings
            // are kept as given, null included.
            LongCode = longCode ?? string.Empty;
            ShortCode = shortCode;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            NameInternational = nameInternational;
            ShortNameInternational = shortNameInternational;
            CodeInternational = codeInternational;
            Website = website;
            CompetitionWins = competitionWins;
            CompetitionLosses = competitionLosses;
            ConferenceWins = conferenceWins;
            ConferenceLosses = conferenceLosses;
            TeamAdvantage = teamAdvantage;
            IsExhibitionGame = isExhibitionGame;
        }
    }

    /// <summary>
    /// Identifies the updated team by TeamIdDto and carries that team's general info for the
    /// fixture.
    /// </summary>
    [DataContract]
    public class TeamGeneralInfoUpdatedEventDtoV2 : EventDto
    {
        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "teamInfo")]
        public TeamGeneralInfoDtoV2 TeamInfo { get; set; }

        public TeamGeneralInfoUpdatedEventDtoV2()
        {
        }

        public TeamGeneralInfoUpdatedEventDtoV2(string fixtureId, TeamIdDto teamId, TeamGeneralInfoDtoV2 teamInfo)
        {
            FixtureId = fixtureId;
            TeamId = teamId;
            TeamInfo = teamInfo;
        }
    }
}
