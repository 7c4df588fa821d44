/*
 * Player entity extending Person with roster, physical and display data, all of it mutable. The
 * shirt number setter keeps a parsed ShirtNumber in step with the raw string for sorting. Two
 * comparison methods split the fields into a basic group and an extended group, and UpdateFrom
 * overwrites this player's data from another instance while keeping its own Id.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    using DataContracts.Events;

    internal sealed class Player : Person
    {
        /// <summary>
        /// Written only through the ShirtNumber setter, which keeps SortableShirtNumber in step
        /// with it.
        /// </summary>
        private string _shirtNumber;

        public Player(
            Id id,
            int pno,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            string position,
            string shirtNumber,
            bool isCaptain,
            bool isActive,
            string height,
            double? classification,
            string gender,
            string tvName,
            string dob,
            PlayerYearDto year,
            string nickname,
            string nationalityCode,
            string nationalityCodeIoc,
            string nationality,
            string namePronunciation,
            string scoreboardName,
            float? sportClass,
            string license)
            : base(
                  id,
                  pno,
                  name,
                  surname,
                  internationalName,
                  internationalSurname,
                  tvName,
                  nickname,
                  nationalityCodeIoc,
                  namePronunciation)
        {
            // The constructor leaves IsStarter false and ParticipationRegisteredOnPeriod null;
            // they change only through later assignment or UpdateFrom.
            this.Position = position;
            this.ShirtNumber = shirtNumber;
            this.IsCaptain = isCaptain;
            this.Height = height;
            this.Classification = classification;
            this.Gender = gender;
            this.TvName = tvName;
            this.Dob = dob;
            this.Year = year;
            this.Nickname = nickname;
            this.Nationality = nationality;
            this.NationalityCode = nationalityCode;
            this.NationalityCodeIoc = nationalityCodeIoc;
            this.NamePronunciation = namePronunciation;
            this.ScoreboardName = scoreboardName;
            this.IsActive = isActive;
            this.SportClass = sportClass;
            this.License = license;
        }

        public string Position { get; set; }

        /// <summary>
        /// Every assignment, including the constructor's, rebuilds SortableShirtNumber from the new
        /// string, so the two properties describe the same shirt number.
        /// </summary>
        public string ShirtNumber
        {
            get => this._shirtNumber;
            set
            {
                this._shirtNumber = value;
                this.SortableShirtNumber = new(value);
            }
        }

        public ShirtNumber SortableShirtNumber { get; private set; }

        public bool IsCaptain { get; set; }

        public bool IsStarter { get; set; }

        /// <summary>
        /// UpdateFrom copies this reference rather than creating a new Period; Period exposes only
        /// getters, so neither player can alter it through the other.
        /// </summary>
        public Period ParticipationRegisteredOnPeriod { get; set; }

        public string Height { get; set; }

        public float? SportClass { get; set; }

        public double? Classification { get; set; }

        public string Gender { get; set; }

        public string Dob { get; set; }

        public PlayerYearDto Year { get; set; }

        public string ScoreboardName { get; set; }

        public string Nationality { get; set; }

        public string NationalityCode { get; set; }

        public bool IsActive { get; set; }

        public string License { get; set; }

        /// <summary>
        /// Compares all of the extended data with another Player object.
        /// </summary>
        /// <param name="player">Player to compare against</param>
        /// <returns>True if all extended values are the same, False if there is any difference</returns>
        public bool IsExtendedDataEqual(Player player)
        {
            // Id, Pno, Name, Surname, Position, shirt number, the flags and the numeric
            // classifications are outside this group, so two different players with matching
            // profile text compare equal here.
            return this.Gender == player.Gender &&
                   this.TvName == player.TvName &&
                   this.Dob == player.Dob &&
                   this.Year == player.Year &&
                   this.Nickname == player.Nickname &&
                   this.NationalityCode == player.NationalityCode &&
                   this.NationalityCodeIoc == player.NationalityCodeIoc &&
                   this.Nationality == player.Nationality &&
                   this.NamePronunciation == player.NamePronunciation &&
                   this.ScoreboardName == player.ScoreboardName &&
                   this.InternationalName == player.InternationalName &&
                   this.InternationalSurname == player.InternationalSurname;
        }

        /// <summary>
        /// Compares the main basic data of the Player with another Player object.
        /// </summary>
        /// <param name="player">Player to compare against</param>
        /// <returns>True if all of the basic data values of both Player objects are the same, False if there is any difference</returns>
        public bool IsBasicDataEqual(Player player)
        {
            // Only the LiveStatsId part of each Id is compared, so players whose external
            // identifiers differ but share a LiveStatsId still match; shirt number, position,
            // flags and classifications are compared by neither this method nor
            // IsExtendedDataEqual.
            return this.Id.LiveStatsId == player.Id.LiveStatsId &&
                this.Pno == player.Pno &&
                this.Name == player.Name &&
                this.Surname == player.Surname &&
                this.Height == player.Height &&
                this.License == player.License;
        }

        /// <summary>
        /// Copies every property declared by Person and Player except Id, so the entity keeps its
        /// identity; ShirtNumber goes through its setter, which rebuilds SortableShirtNumber, and a
        /// null other fails on the first read.
        /// </summary>
        public void UpdateFrom(Player other)
        {
            this.Pno = other.Pno;
            this.Name = other.Name;
            this.Surname = other.Surname;
            this.InternationalName = other.InternationalName;
            this.InternationalSurname = other.InternationalSurname;
            this.TvName = other.TvName;
            this.Nickname = other.Nickname;
            this.NationalityCodeIoc = other.NationalityCodeIoc;
            this.NamePronunciation = other.NamePronunciation;
            this.Position = other.Position;
            this.ShirtNumber = other.ShirtNumber;
            this.IsCaptain = other.IsCaptain;
            this.IsStarter = other.IsStarter;
            this.ParticipationRegisteredOnPeriod = other.ParticipationRegisteredOnPeriod;
            this.Height = other.Height;
            this.SportClass = other.SportClass;
            this.Classification = other.Classification;
            this.Gender = other.Gender;
            this.Dob = other.Dob;
            this.Year = other.Year;
            this.ScoreboardName = other.ScoreboardName;
            this.Nationality = other.Nationality;
            this.NationalityCode = other.NationalityCode;
            this.IsActive = other.IsActive;
            this.License = other.License;
        }
    }
}
