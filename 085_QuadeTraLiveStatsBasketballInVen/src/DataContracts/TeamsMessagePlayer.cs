/*
 * Data contract for one roster player in the teams message. It holds identifiers, names, date of
 * birth, height, sport class, shirt and position, role flags, nationality and enrollment year. The
 * constructor starts every string as empty. UpdateFrom copies a PlayerInfoDtoV2 into the contract,
 * converting the height to centimetres and translating the year. It doesn't set the starter or
 * on-court flags, which must be set elsewhere. LiveStatsId is filled by UpdateFrom but excluded
 * from serialization. Clone is a shallow member copy; with only value types and strings as
 * members, the copy shares nothing that can be changed in place.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class TeamsMessagePlayer
    {
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps this id out of the wire format, even though UpdateFrom sets it.
        /// </summary>
        [IgnoreDataMember]
        public long LiveStatsId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        [DataMember(Name = "dob")]
        public string DateOfBirth { get; set; }

        /// <summary>
        /// A plain double with the default emit setting, so an unknown height is written as 0
        /// rather than omitted.
        /// </summary>
        [DataMember(Name = "height")]
        public double Height { get; set; }

        /// <summary>
        /// Nullable, but with the default emit setting, so a null sport class is still written as
        /// null, unlike PlayerYear.
        /// </summary>
        [DataMember(Name = "sportClass")]
        public float? SportClass { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }


        /// <summary>
        /// This flag and the two below are written as integers through the Integer write style.
        /// </summary>
        [DataMember(Name = "starter")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsStarter { get; set; }

        [DataMember(Name = "captain")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsCaptain { get; set; }

        [DataMember(Name = "active")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsOnCourt { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// EmitDefaultValue false drops a null enrollment year from the output.
        /// </summary>
        [DataMember(Name = "playerYear", EmitDefaultValue = false)]
        public PlayerEnrollmentYear? PlayerYear { get; set; }

        public TeamsMessagePlayer()
        {
            FamilyName = string.Empty;
            FirstName = string.Empty;
            InternationalFamilyName = string.Empty;
            InternationalFirstName = string.Empty;
            ScoreboardName = string.Empty;
            TvName = string.Empty;
            NickName = string.Empty;
            Website = string.Empty;
            DateOfBirth = string.Empty;
            ExternalId = string.Empty;
            InternationalReference = string.Empty;
            ShirtNumber = string.Empty;
            PlayingPosition = string.Empty;
            NationalityCode = string.Empty;
            NationalityCodeIoc = string.Empty;
            Nationality = string.Empty;
        }

        public TeamsMessagePlayer Clone()
        {
            return (TeamsMessagePlayer)MemberwiseClone();
        }

        internal void UpdateFrom(PlayerInfoDtoV2 playerDto)
        {
            Pno = playerDto.Pno;
            // A missing stats engine id becomes 0 before the cast to int.
            PersonId = (int)playerDto.Id.StatsEngineId.GetValueOrDefault();
            // Only the external id is null-guarded. The strings copied below are taken as given
            // and can become null, overriding the constructor's empty defaults.
            ExternalId = playerDto.Id.StatsEngineExternalId ?? string.Empty;
            LiveStatsId = playerDto.Id.LiveStatsId;
            FamilyName = playerDto.Surname;
            FirstName = playerDto.Name;
            InternationalFirstName = playerDto.InternationalName;
            InternationalFamilyName = playerDto.InternationalSurname;
            ScoreboardName = playerDto.ScoreboardName;
            TvName = playerDto.TvName;
            NickName = playerDto.Nickname;
            DateOfBirth = playerDto.Dob;
            // The height is converted to centimetres. A null result from the converter is stored
            // as 0.
            Height = UnitsConverter.GetHeightInCentimeters(playerDto.Height).GetValueOrDefault();
            ShirtNumber = playerDto.ShirtNumber;
            PlayingPosition = playerDto.Position;
            // IsStarter and IsOnCourt are not assigned here, so they keep whatever values they
            // already had.
            IsCaptain = playerDto.IsCaptain;
            Nationality = playerDto.Nationality;
            NationalityCode = playerDto.NationalityCode;
            NationalityCodeIoc = playerDto.NationalityCodeIoc;
            // Whatever EventTranslator returns is stored, including null, and a null year is then
            // omitted from the output.
            PlayerYear = EventTranslator.Translate(playerDto.Year);
            SportClass = playerDto.SportClass;
        }
    }
}
