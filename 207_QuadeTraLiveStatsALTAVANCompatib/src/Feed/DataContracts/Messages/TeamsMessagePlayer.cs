/*
 * Describes one player in a team's roster: identifiers, names in several forms, personal details,
 * shirt number, nationality, per-set information and photos keyed by size.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TeamsMessagePlayer
    {
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        /// <summary>
        /// Role is a public field rather than a property; DataMember serializes fields as well, so
        /// it still travels with the message.
        /// </summary>
        [DataMember(Name = "role")]
        public PlayerRole Role;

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

        /// <summary>
        /// DateOfBirth is kept as raw text and is not parsed here.
        /// </summary>
        [DataMember(Name = "dob")]
        public string DateOfBirth { get; set; }

        [DataMember(Name = "height")]
        public double Height { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        /// <summary>
        /// ShirtNumber is a string, so values such as "00" and "0" stay distinct.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// SetInformation is also a public field, an array kept as sent.
        /// </summary>
        [DataMember(Name = "setInformation")]
        public SetInformation[] SetInformation;

        /// <summary>
        /// Photo maps each Size to a Logo, and the dictionary cannot hold the same size key twice.
        /// </summary>
        [DataMember(Name = "photo")]
        public Dictionary<Size, Logo> Photo { get; set; }
    }
}
