using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
    /// <summary>
    /// This class represents a Player object
    /// </summary>
    public class Player : Person
    {
        /// <summary>
        /// Player's unique identifier
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// String representing this player's shirt number.
        /// Is a string, because for some leagues the player's shirt number is not always a number.
        /// </summary>
        public string ShirtNumber { get; }
        
        public Player(PlayerInfoDto playerInfo)
            : base(playerInfo.Name, playerInfo.Surname, playerInfo.InternationalName, playerInfo.InternationalSurname, string.Empty)
        {
            Id = playerInfo.PlayerId;
            ShirtNumber = playerInfo.ShirtNumber;
        }

        /// <summary>
        /// Get concatenated string of player's shirt number, name and surname
        /// </summary>
        /// <param name="displayInternationalName">Whether to display international name and surname</param>
        public string GetPlayByPlayName(bool displayInternationalName)
        {
            bool isInternational = displayInternationalName 
                                   && !string.IsNullOrEmpty(InternationalName) 
                                   && !string.IsNullOrEmpty(InternationalSurname);
            
            // Falls back to an empty string so the initial below never indexes into null.
            var shortenName = isInternational ? InternationalName ?? "" : Name ?? "";

            // Only the first character is kept; a blank name yields no initial, e.g. "Anna"
            // becomes "A".
            shortenName = string.IsNullOrWhiteSpace(shortenName) ? "" : shortenName[0].ToString();
            
            var surname = isInternational ? InternationalSurname : Surname;

            // Result is "shirt surname initial", e.g. "7 Smith J"; a missing part leaves its space
            // in place.
            return $"{ShirtNumber} {surname} {shortenName}";
        }
    }
}
