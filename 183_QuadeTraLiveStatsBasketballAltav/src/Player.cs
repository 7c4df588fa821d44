/*
 * A Person on a team roster, adding position, shirt number, captain, starter and active flags and
 * descriptive details such as height, classification, gender and birth date. Most of these details
 * are free-form strings. All fields are settable. The two comparison methods split the data into a
 * basic group that includes Id and an extended group that does not.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class Player : Person
    {
        public string Position { get; set; }
        public string ShirtNumber { get; set; }
        public bool IsCaptain { get; set; }
        /// <summary>
        /// IsStarter is not a constructor parameter, so it starts false and changes only through
        /// its setter.
        /// </summary>
        public bool IsStarter { get; set; }
        
        public string Height { get; set; }
        public double? Classification { get; set; }
        public string Gender { get; set; }
        public string Dob { get; set; }
        public string ScoreboardName { get; set; }
        public string Nationality { get; set; }
        public string NationalityCode { get; set; }
        public bool IsActive { get; set; }

        public Player(int id, string name, string surname, string internationalName, string internationalSurname,
            int personId, string externalId, string position, string shirtNumber, bool isCaptain,
            bool isActive, string height, double? classification, string gender, string tvName,
            string dob, string nickname, string nationalityCode, string nationalityCodeIoc, string nationality,
            string namePronunciation, string scoreboardName)
            : base(id, name, surname, internationalName, internationalSurname, personId, externalId, tvName, nickname, nationalityCodeIoc, namePronunciation)
        {
            Position = position;
            ShirtNumber = shirtNumber;
            IsCaptain = isCaptain;
            Height = height;
            Classification = classification;
            Gender = gender;
            TvName = tvName;
            Dob = dob;
            Nickname = nickname;
            Nationality = nationality;
            NationalityCode = nationalityCode;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            ScoreboardName = scoreboardName;
            IsActive = isActive;
        }

        public bool IsExtendedDataEqual(Player player)
        {
            // Compares eleven descriptive strings with ordinal equality and ignores Id, so two
            // different players with identical details compare equal. Position, shirt number,
            // captaincy, starter, active status and classification belong to neither this check
            // nor IsBasicDataEqual.
            return Gender == player.Gender &&
                   TvName == player.TvName &&
                   Dob == player.Dob &&
                   Nickname == player.Nickname &&
                   NationalityCode == player.NationalityCode &&
                   NationalityCodeIoc == player.NationalityCodeIoc &&
                   Nationality == player.Nationality &&
                   NamePronunciation == player.NamePronunciation &&
                   ScoreboardName == player.ScoreboardName &&
                   InternationalName == player.InternationalName &&
                   InternationalSurname == player.InternationalSurname;
        }

        public bool IsBasicDataEqual(Player player)
        {
            // Includes Id, so players with different Ids are never basic-equal. Height is compared
            // as text, so "2.01" and "2.010" differ.
            return
                Id == player.Id &&
                Name == player.Name &&
                Surname == player.Surname &&
                PersonId == player.PersonId &&
                Height == player.Height;
        }
    }
}
