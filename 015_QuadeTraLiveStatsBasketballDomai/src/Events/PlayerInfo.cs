/*
 * Describes one player on a team roster. It is marked as a data contract, so each DataMember
 * property is read and written under the camelCase name given in its attribute. The constructor
 * takes thirteen required values and ten optional ones, which default to null or
 * PlayerYear.NotSpecified. The internal IsEmpty check lets code in the same assembly tell a blank
 * placeholder from a real player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    [DataContract]
    public class PlayerInfo
    {
        /// <summary>
        /// Because the last ten parameters are optional, callers usually pass them by name.
        /// Positional calls must keep this exact order, since gender, tvName and dob are all
        /// strings and would be swapped without a type error.
        /// </summary>
        public PlayerInfo(int playerId,
                          string name,
                          string surname,
                          string internationalName,
                          string internationalSurname,
                          int externalId,
                          string dwhExternalId,
                          string position,
                          string shirtNumber,
                          bool isCaptain,
                          bool isActive,
                          string height,
                          double? classification,
                          string gender = null,
                          string tvName = null,
                          string dob = null,
                          PlayerYear year = PlayerYear.NotSpecified,
                          string nickname = null,
                          string nationalityCode = null,
                          string nationalityCodeIoc = null,
                          string nationality = null,
                          string namePronunciation = null,
                          string scoreboardName = null)
        {
            PlayerId = playerId;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            ExternalId = externalId;
            DwhExternalId = dwhExternalId;
            // Position is the only string normalised here: a null argument becomes string.Empty,
            // so a null position gives Position "", while "G" is kept as is. The other strings,
            // including ShirtNumber, are stored exactly as passed.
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
        }

        /// <summary>
        /// Members marked IsRequired = true must be present in serialized data: playerId, name,
        /// surname, position, shirtNumber, isCaptain and isActive. The others may be missing.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; }

        [DataMember(IsRequired = false, Name = "internationalName")]
        public string InternationalName { get; }

        [DataMember(IsRequired = false, Name = "internationalSurname")]
        public string InternationalSurname { get; }

        [DataMember(IsRequired = false, Name = "externalId")]
        public int ExternalId { get; }
        
        [DataMember(IsRequired = false, Name = "dwhExternalId")]
        public string DwhExternalId { get; }

        [DataMember(IsRequired = true, Name = "position")]
        public string Position { get; }

        [DataMember(IsRequired = true, Name = "shirtNumber")]
        public string ShirtNumber { get; }

        [DataMember(IsRequired = true, Name = "isCaptain")]
        public bool IsCaptain { get; }

        [DataMember(IsRequired = true, Name = "isActive")]
        public bool IsActive { get; }

        [DataMember(IsRequired = false, Name = "height")]
        public string Height { get; }
        
        [DataMember(IsRequired = false, Name = "classification")]
        public double? Classification { get; }

        /// <summary>String representation of Gender <see cref="Gender"></see></summary>
        [DataMember(IsRequired = false, Name = "gender")]
        public string Gender { get; set; }

        /// <summary>
        /// TvName and the properties after it, like Gender above, have public setters, so they can
        /// be changed after construction. The members before Gender are get-only.
        /// </summary>
        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(IsRequired = false, Name = "dob")]
        public string Dob { get; set; }

        /// <summary>
        /// Year is PlayerYear.NotSpecified whenever the constructor argument is omitted.
        /// </summary>
        [DataMember(IsRequired = false, Name = "year")]
        public PlayerYear Year { get; set; }

        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(IsRequired = false, Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(IsRequired = false, Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        /// <summary>
        /// Returns true only when all four identifying values are blank: PlayerId is 0 and Name,
        /// Surname and ShirtNumber are each null or empty. For example, PlayerId 0, Name "",
        /// Surname null and ShirtNumber "" is empty, but the same player with ShirtNumber "7" is
        /// not. Any non-zero PlayerId also makes it non-empty. All other fields are ignored.
        /// </summary>
        internal bool IsEmpty() => PlayerId == 0 &&
                                   string.IsNullOrEmpty(Name) &&
                                   string.IsNullOrEmpty(Surname) &&
                                   string.IsNullOrEmpty(ShirtNumber);
    }
}
