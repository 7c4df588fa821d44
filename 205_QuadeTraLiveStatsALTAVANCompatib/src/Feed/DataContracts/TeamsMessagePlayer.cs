/*
 * Describes one player on a team roster. It holds the player number, person id, names, website,
 * birth date, height, references, shirt number, position, starter, captain and on-court flags,
 * nationality, photo and enrollment year.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class TeamsMessagePlayer
    {
        /// <summary>
        /// Pno uses the same wire name, pno, that PlayByPlayAction uses to name the player in an
        /// action.
        /// </summary>
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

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
        /// The birth date is kept as a string and never parsed here.
        /// </summary>
        [DataMember(Name = "dob")]
        public string DateOfBirth { get; set; }

        /// <summary>
        /// Height is a double, so fractional values are kept.
        /// </summary>
        [DataMember(Name = "height")]
        public double Height { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        /// <summary>
        /// ShirtNumber is a string, so numbers such as "00" keep their exact text.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }

        /// <summary>
        ///  Indicates if the player is starting (until disqualification or substitution)
        /// </summary>
        [DataMember(Name = "starter")]
        public int IsStarter { get; set; }

        /// <summary>
        /// IsCaptain, like IsStarter and IsOnCourt, is an int flag and serializes as a number.
        /// IsOnCourt is read from the wire name active.
        /// </summary>
        [DataMember(Name = "captain")]
        public int IsCaptain { get; set; }

        /// <summary>
        /// Indicates the position of the player (on court or on the bench)
        /// </summary>
        [DataMember(Name = "active")]
        public int IsOnCourt { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(Name = "photo")]
        public string Photo { get; set; }

        /// <summary>
        /// PlayerYear is a nullable enum, so it stays null when the feed gives no year.
        /// </summary>
        [DataMember(Name = "playerYear")]
        public PlayerEnrollmentYear? PlayerYear { get; set; }
    }
}
