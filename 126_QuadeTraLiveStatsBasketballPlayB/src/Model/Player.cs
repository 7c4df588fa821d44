/*
 * Builds a player from incoming player info and formats the short name shown on play-by-play
 * lines.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model
{
    public class Player : Person
    {
        public int Id { get; }
        public string ShirtNumber { get; }

        public Player(PlayerInfoDto playerInfo) 
            : base(playerInfo.Name, playerInfo.Surname, playerInfo.InternationalName, playerInfo.InternationalSurname, String.Empty)
        {
            Id = playerInfo.PlayerId;
            ShirtNumber = playerInfo.ShirtNumber;
        }

        public string GetPlayByPlayName(bool displayInternationalName)
        {
            // International names are used only when requested and when both international parts
            // are non-empty. Otherwise the local name and surname are used.
            var useInternationalName = displayInternationalName && !String.IsNullOrEmpty(InternationalName)
                && !String.IsNullOrEmpty(InternationalSurname);
            var displayName = useInternationalName ? InternationalName : Name;
            var displaySurname = useInternationalName ? InternationalSurname : Surname;

            // Format is shirt, surname, then the first letter of the name. For example, shirt "7",
            // surname "Doe" and name "Ann" give "7 Doe A". A blank name leaves a trailing space,
            // as in "7 Doe ".
            return $"{ShirtNumber} {displaySurname} {(string.IsNullOrWhiteSpace(displayName) ? "" : displayName[0].ToString())}";
        }
    }
}
