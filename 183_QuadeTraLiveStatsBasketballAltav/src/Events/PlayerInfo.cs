/*
 * Describes one player as a data-contract object whose properties all carry a serialized name. The
 * constructor copies its arguments straight into the properties and replaces only a null position
 * with an empty string. The first thirteen properties are get-only and fixed at construction. The
 * last nine have public setters and default to null when the caller leaves them out. IsEmpty lets
 * code in the same assembly recognise a placeholder player with no id, names or shirt number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    [DataContract]
    public class PlayerInfo
    {
        /// <summary>
        /// Required in the contract; a value of 0 is one of the four conditions IsEmpty tests.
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

        /// <summary>
        /// Marked optional, yet as a plain int it can never be null, unlike the optional string
        /// members.
        /// </summary>
        [DataMember(IsRequired = false, Name = "externalId")]
        public int ExternalId { get; }

        [DataMember(IsRequired = false, Name = "dwhExternalId")]
        public string DwhExternalId { get; }

        /// <summary>
        /// Never null after construction, because the constructor turns a null argument into an
        /// empty string.
        /// </summary>
        [DataMember(IsRequired = true, Name = "position")]
        public string Position { get; }

        /// <summary>
        /// Held as a string rather than a number, so the value is kept exactly as supplied; null or
        /// empty counts towards IsEmpty.
        /// </summary>
        [DataMember(IsRequired = true, Name = "shirtNumber")]
        public string ShirtNumber { get; }

        [DataMember(IsRequired = true, Name = "isCaptain")]
        public bool IsCaptain { get; }

        [DataMember(IsRequired = true, Name = "isActive")]
        public bool IsActive { get; }

        [DataMember(IsRequired = false, Name = "height")]
        public string Height { get; }

        /// <summary>
        /// Nullable, so a missing classification stays null instead of becoming 0.
        /// </summary>
        [DataMember(IsRequired = false, Name = "classification")]
        public double? Classification { get; }

        /// <summary>
        /// From here on the properties have public setters, so they can be filled in after
        /// construction; each defaults to null when its constructor argument is omitted.
        /// </summary>
        [DataMember(IsRequired = false, Name = "gender")]
        public string Gender { get; set; }

        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(IsRequired = false, Name = "dob")]
        public string Dob { get; set; }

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

        public PlayerInfo(
            int playerId,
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
            // Position is the only property that gets a replacement for null; every other string
            // keeps null as passed.
            Position = position ?? string.Empty;
            ShirtNumber = shirtNumber;
            IsCaptain = isCaptain;
            IsActive = isActive;
            Height = height;
            Classification = classification;
            Gender = gender;
            TvName = tvName;
            Dob = dob;
            Nickname = nickname;
            NationalityCode = nationalityCode;
            NationalityCodeIoc = nationalityCodeIoc;
            Nationality = nationality;
            NamePronunciation = namePronunciation;
            ScoreboardName = scoreboardName;
        }

        /// <summary>
        /// True only when all four checks hold, for example id 0 with name null, surname empty and
        /// shirt number null; a non-zero id or any non-empty one of the three strings makes it
        /// false, and no other property is looked at.
        /// </summary>
        internal bool IsEmpty()
        {
            return PlayerId == 0
                   && string.IsNullOrEmpty(Name)
                   && string.IsNullOrEmpty(Surname)
                   && string.IsNullOrEmpty(ShirtNumber);
        }
    }
}
