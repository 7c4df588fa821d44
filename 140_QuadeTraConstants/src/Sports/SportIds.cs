/*
 * Converts between numeric sport ids and their constant names in both directions. The public
 * constants hold the ids, and _sports maps each of them to its own identifier text through nameof.
 * SportName looks an id up in that map directly. SportId does the reverse by scanning the map's
 * entries for a matching name, and returns 0 when there is none.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.Constants.Sports
{
    public static class SportIds
    {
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
        public const int Motorsports = 16;
        /// <summary>
        /// This is the only negative id. It differs from the 0 that SportId returns when it finds
        /// no match, so looking it up by name still gives a usable result.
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
        public const int VirtualFootball = 11205864;
        public const int Volleyball = 91189;
        public const int WaterPolo = 276032;
        public const int Wintersports = 21;

        /// <summary>
        /// Each key must be unique. The collection initializer calls Add for every entry, so
        /// reusing an existing value for a new constant would throw while the class is first
        /// initialized. That would break every member of SportIds. A constant left out of this map
        /// has no name in SportName and is never found by SportId.
        /// </summary>
        private static readonly Dictionary<int, string> _sports = new Dictionary<int, string>
    {
      //Sports:
      {AmericanFootball, nameof(AmericanFootball)},
      {Athletics, nameof(Athletics)},
      {AussieRules, nameof(AussieRules)},
      {Badminton, nameof(Badminton)},
      {Baseball, nameof(Baseball)},
      {Basketball, nameof(Basketball)},
      {Basketball3X3, nameof(Basketball3X3)},
      {BeachVolleyball, nameof(BeachVolleyball)},
      {Bowls, nameof(Bowls)},
      {Boxing, nameof(Boxing)},
      {CounterStrikeGlobalOffensive, nameof(CounterStrikeGlobalOffensive)},
      {Cricket, nameof(Cricket)},
      {Cycling, nameof(Cycling)},
      {Darts, nameof(Darts)},
      {Dota2, nameof(Dota2)},
      {Esports, nameof(Esports)},
      {Football, nameof(Football)},
      {Futsal, nameof(Futsal)},
      {GaelicFootball, nameof(GaelicFootball)},
      {Golf, nameof(Golf)},
      {GreyhoundRacing, nameof(GreyhoundRacing)},
      {Handball, nameof(Handball)},
      {HarnessRacing, nameof(HarnessRacing)},
      {Hockey, nameof(Hockey)},
      {HorseRacing, nameof(HorseRacing)},
      {Hurling, nameof(Hurling)},
      {IceHockey, nameof(IceHockey)},
      {LeagueOfLegends, nameof(LeagueOfLegends)},
      {MartialArts, nameof(MartialArts)},
      {Motorsports, nameof(Motorsports)},
      {Pong, nameof(Pong)},
      {RugbyLeague, nameof(RugbyLeague)},
      {RugbyUnion, nameof(RugbyUnion)},
      {Snooker, nameof(Snooker)},
      {SnowVolleyball, nameof(SnowVolleyball)},
      {Squash, nameof(Squash)},
      {TableTennis, nameof(TableTennis)},
      {Tennis, nameof(Tennis)},
      {VirtualBasketball, nameof(VirtualBasketball)},
      {VirtualFootball, nameof(VirtualFootball)},
      {Volleyball, nameof(Volleyball)},
      {WaterPolo, nameof(WaterPolo)},
      {Wintersports, nameof(Wintersports)}
    };

        /// <summary>
        /// Uses a single hash lookup. An id with no entry gives readable text instead of throwing
        /// or returning null.
        /// </summary>
        public static string SportName(int sportId)
        {
            // For example, 24 returns "Tennis", while 999 returns "Unknown SportId 999".
            return !_sports.TryGetValue(sportId, out var sport)
              ? $"Unknown SportId {sportId}"
              : sport;
        }

        /// <summary>
        /// Returns 0 for "not found", which is safe because no constant equals 0. Callers should
        /// test for 0 rather than expect an exception.
        /// </summary>
        public static int SportId(string sportName)
        {
            if (string.IsNullOrWhiteSpace(sportName)) return 0;
            // Walks the entries one by one with an exact, case-sensitive comparison. "Tennis"
            // gives 24, but "tennis" matches nothing. FirstOrDefault then returns a default pair,
            // whose Key is 0.
            return _sports.FirstOrDefault(x => x.Value == sportName).Key;
        }
    }
}
