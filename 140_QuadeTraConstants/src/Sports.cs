/*
 * Converts between integer sport IDs and display names. The public constants are the keys of one
 * private dictionary, and both lookups read that dictionary. SportName is an extension on int that
 * does a direct key lookup; for an unmapped ID it returns a formatted "Unknown SportId" text
 * rather than throwing. SportId goes the other way with a linear search over the values. A new
 * sport needs both a constant and a map entry, or neither lookup will know it.
 */
using System.Collections.Generic;
using System.Linq;
namespace QuadeTra.Constants
{
    /// <summary>
    /// Constants for Sport IDs.
    /// </summary>
    public static class Sports
    {
        /// <summary>
        /// The IDs are not contiguous and none of them is 0, so SportId can use 0 to mean "not
        /// found" without clashing with a real sport.
        /// </summary>
        public const int AmericanFootball = 17;
        public const int Athletics = 1;
        public const int AussieRules = 2;
        public const int Badminton = 271554;
        public const int Baseball = 3;
        public const int Basketball = 4;
        public const int Basketball3X3 = 11205863;
        public const int BeachVolleyball = 7950337;
        public const int Bowls = 8554;
        public const int Boxing = 5;
        public const int CounterStrikeGlobalOffensive = 9;
        public const int Cricket = 6;
        public const int Cycling = 7;
        public const int Darts = 8;
        public const int Dota2 = 18;
        public const int Esports = 10915624;
        public const int Football = 10;
        public const int Futsal = 491393;
        public const int GaelicFootball = 6463040;
        public const int Golf = 12;
        public const int GreyhoundRacing = 13;
        public const int Handball = 99614;
        public const int HarnessRacing = 10915625;
        public const int Hockey = 208627;
        public const int HorseRacing = 14;
        public const int Hurling = 6463041;
        public const int IceHockey = 15;
        public const int LeagueOfLegends = 11;
        public const int MartialArts = 300115;
        public const int MotorSport = 16;
        public const int Pickleball = 14103274;
        /// <summary>
        /// This is the only negative ID. It is mapped like any other, so SportName(-1) returns
        /// "Pong".
        /// </summary>
        public const int Pong = -1;
        public const int RugbyLeague = 73743;
        public const int RugbyUnion = 73744;
        public const int Snooker = 22;
        public const int SnowVolleyball = 19;
        public const int Squash = 437727;
        public const int TableTennis = 269467;
        public const int Tennis = 24;
        public const int VirtualBasketball = 11205865;
        public const int VirtualCricket = 11205870;
        public const int VirtualFootball = 11205864;
        public const int Volleyball = 91189;
        public const int WaterPolo = 276032;
        public const int Wintersports = 21;

        /// <summary>
        /// The collection initializer calls Add for each entry. If two constants ever shared a
        /// value, type initialization would throw on first use of the class, which would break
        /// every member, not just the duplicate. Several display names differ from the constant
        /// names, such as "Greyhounds" for GreyhoundRacing and "WinterSports" for Wintersports.
        /// Callers of SportId must pass these display strings.
        /// </summary>
        private static readonly Dictionary<int, string> SportsMap = new Dictionary<int, string>
        {
            {AmericanFootball, "AmericanFootball"},
            {Athletics, "Athletics"},
            {AussieRules, "AussieRules"},
            {Badminton, "Badminton"},
            {Baseball, "Baseball"},
            {Basketball, "Basketball"},
            {Basketball3X3, "3X3 Basketball"},
            {BeachVolleyball, "BeachVolleyball"},
            {Bowls, "Bowls"},
            {Boxing, "Boxing"},
            {CounterStrikeGlobalOffensive, "Counter-Strike: Global Offensive"},
            {Cricket, "Cricket"},
            {Cycling, "Cycling"},
            {Darts, "Darts"},
            {Dota2, "Dota 2"},
            {Esports, "eSports"},
            {Football, "Football"},
            {Futsal, "Futsal"},
            {GaelicFootball, "GaelicFootball"},
            {Golf, "Golf"},
            {GreyhoundRacing, "Greyhounds"},
            {Handball, "Handball"},
            {HarnessRacing, "HarnessRacing"},
            {Hockey, "Hockey"},
            {HorseRacing, "HorseRacing"},
            {Hurling, "Hurling"},
            {IceHockey, "IceHockey"},
            {LeagueOfLegends, "League of Legends"},
            {MartialArts, "MartialArts"},
            {MotorSport, "MotorSport"},
            {Pickleball, "Pickleball"},
            {Pong, "Pong"},
            {RugbyLeague, "RugbyLeague"},
            {RugbyUnion, "RugbyUnion"},
            {Snooker, "Snooker"},
            {SnowVolleyball, "SnowVolleyball"},
            {Squash, "Squash"},
            {TableTennis, "TableTennis"},
            {Tennis, "Tennis"},
            {VirtualBasketball, "Virtual Basketball"},
            {VirtualCricket, "Virtual Cricket"},
            {VirtualFootball, "Virtual Football"},
            {Volleyball, "Volleyball"},
            {WaterPolo, "WaterPolo"},
            {Wintersports, "WinterSports"}
        };

        /// <summary>
        /// Returns the name of the sport based on the sport ID.
        /// </summary>
        /// <param name="sportId">The sport ID.</param>
        /// <returns>The name of the sport or an error message if the sport ID is not found.</returns>
        public static string SportName(this int sportId) =>
            SportsMap.TryGetValue(sportId, out var sportName) ? sportName : $"Unknown SportId {sportId}";

        /// <summary>
        /// Returns the Sport ID given the sport name. Case sensitive.
        /// Returns 0 if the sport name is not found.
        /// </summary>
        /// <param name="sportName">The name of the sport to look up.</param>
        /// <returns>The sport ID.</returns>
        public static int SportId(string sportName)
        {
            // Null, empty or whitespace-only names return 0 before any search. Otherwise
            // FirstOrDefault scans the entries with an ordinal, case-sensitive comparison. When
            // nothing matches, it yields a default KeyValuePair whose Key is 0. For example,
            // SportId("Greyhounds") returns 13, while SportId("GreyhoundRacing") and
            // SportId("greyhounds") both return 0. Since every display name in the map is
            // distinct, a match is never ambiguous.
            if (string.IsNullOrWhiteSpace(sportName))
                return 0;

            // Find the sport ID using LINQ
            return SportsMap.FirstOrDefault(x => x.Value == sportName).Key;
        }
    }
}
