/*
 * Serializable player record for one team: names, shirt number, court status, and a running foul
 * count with a flag set once the count reaches a limit. The shirt number is stored as a
 * ShirtNumber object used for ordering, and the string property reads and writes only through it.
 * AddFoul and RemoveFoul change the count and recompute the flag from the limit they are given.
 * MakeCopy builds a separate player object with a chosen court status.
 */
#region Using Directives

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class PlayerViewModel
    {
        [DataMember(Name = "id", IsRequired = true)]
        public int Id { get; set; }

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "surname", IsRequired = true)]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName", IsRequired = true)]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname", IsRequired = true)]
        public string InternationalSurname { get; set; }

        /// <summary>
        /// Setting the string assigns it to SortableShirtNumber, which relies on a conversion from
        /// string to ShirtNumber; getting returns that object's Value.
        /// </summary>
        [DataMember(Name = "shirtNumber", IsRequired = true)]
        public string ShirtNumber
        {
            get
            {
                return SortableShirtNumber.Value;
            }
            set
            {
                SortableShirtNumber = value;
            }
        }

        [DataMember(Name = "isOnCourt", IsRequired = true)]
        public bool IsOnCourt { get; set; }

        [DataMember(Name = "foulsCount", IsRequired = true)]
        public int FoulsCount { get; set; }

        /// <summary>
        /// Serialized under the name maximumCountOfFoulsPerPeriodReached, which is the name clients
        /// read.
        /// </summary>
        [DataMember(Name = "maximumCountOfFoulsPerPeriodReached", IsRequired = true)]
        public bool MaximumCountOfFoulsPerGameReached { get; set; }

        /// <summary>
        /// Starts as an empty ShirtNumber, so the getter and the comparer have an object before any
        /// number is set.
        /// </summary>
        internal ShirtNumber SortableShirtNumber { get; private set; } = new ShirtNumber();

        public PlayerViewModel(TeamIdDto teamId, PlayerInfoDto playerDto)
        {
            Id = playerDto.PlayerId;
            TeamId = teamId;
            FoulsCount = 0;
            IsOnCourt = false;
            Name = playerDto.Name;
            Surname = playerDto.Surname;
            InternationalName = playerDto.InternationalName;
            InternationalSurname = playerDto.InternationalSurname;
            ShirtNumber = playerDto.ShirtNumber;
        }

        /// <summary>
        /// Private, so inside this class only MakeCopy builds players through it.
        /// </summary>
        private PlayerViewModel() { }

        internal void AddFoul(int maxAllowedGameFouls)
        {
            // With a limit of 5 the fifth foul sets the flag, because the test is
            // greater-or-equal.
            FoulsCount++;
            MaximumCountOfFoulsPerGameReached = FoulsCount >= maxAllowedGameFouls;
        }

        internal void RemoveFoul(int maxAllowedGameFouls)
        {
            // The count never drops below zero; removing from zero leaves 0 and still recomputes
            // the flag, which is false for any positive limit.
            if (FoulsCount > 0)
            {
                FoulsCount--;
            }

            MaximumCountOfFoulsPerGameReached = FoulsCount >= maxAllowedGameFouls;
        }

        /// <summary>
        /// Copies the player with a chosen court status. MaximumCountOfFoulsPerGameReached is
        /// copied along with the foul count.
        /// </summary>
        internal PlayerViewModel MakeCopy(bool isOnCourt)
        {
            return new PlayerViewModel
            {
                Id = Id,
                TeamId = TeamId,
                FoulsCount = FoulsCount,
                MaximumCountOfFoulsPerGameReached = MaximumCountOfFoulsPerGameReached,
                IsOnCourt = isOnCourt,
                Name = Name,
                Surname = Surname,
                InternationalName = InternationalName,
                InternationalSurname = InternationalSurname,
                ShirtNumber = ShirtNumber,
            };
        }
    }
}
