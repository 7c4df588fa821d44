/*
 * Presents one game's control section as values ready to serialise, each property computed on read
 * from the game info and box score held in two readonly fields, so nothing is cached and every
 * read builds new Team and array instances. Most text goes through the fill helper with a fixed
 * width and then AppendZeroByteCharacter. Counts are summed over both teams and narrowed to short.
 * Arrays are filled to fixed lengths: 8 officials, 3 stars and 6 periods. The nested Team,
 * Official and Star types shape the per-team, per-official and per-star values in the same way.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using SharedEnums = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using BoxScoreModels = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class GameInfo
    {
        private readonly GameInfoValue gameInfoValue;
        private readonly BoxScore boxScore;

        public GameInfo(GameInfoValue gameInfoValue, BoxScore boxScore)
        {
            this.gameInfoValue = gameInfoValue;
            this.boxScore = boxScore;
        }

        public string Header => "GAMECTRL";

        public Team AwayTeam => new Team(boxScore.AwayTeam, boxScore.GameDetails.IsConferenceGame);

        public Team HomeTeam => new Team(boxScore.HomeTeam, boxScore.GameDetails.IsConferenceGame);

        public class Official
        {
            public Official(string fullName)
            {
                // An empty name produces the blank slot that is used to fill the officials list up
                // to eight.
                FullName = fullName.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();
            }

            public string FullName { get; }
        }

        public class Team
        {
            public Team(BoxScoreModels.Team team, bool isConferenceGame)
            {
                ShortName = team?.ShortName.GetSubstringFilledIfShorterOrNull(8, ' ', PadDirection.Right).AppendZeroByteCharacter();
                Name = team?.Name.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();
                WinsLosses = team?.OverallStatistics.GetMatchStatistics(team.MatchOutcome, team.IsExhibitionGame).ToString();
                // The conference record is appended after a comma only for conference games that
                // are not exhibitions; otherwise WinsLosses holds the overall record alone, and
                // the width-20 fit is applied to whichever text results.
                if (isConferenceGame && team?.IsExhibitionGame != true)
                {
                    WinsLosses = $"{WinsLosses}, {team?.ConferenceStatistics.GetMatchStatistics(team.MatchOutcome, team.IsExhibitionGame)}";
                }
                WinsLosses = WinsLosses.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();
                // Prefers the goalie flagged as goalie on record; if none is flagged, falls back
                // to the entry keyed by CurrentGoalieId, so that id is expected to be present in
                // Goalies.
                var goalie = team?.Goalies.Values.FirstOrDefault(x => x.IsGoalieOnRecord) ?? team?.Goalies[team.CurrentGoalieId];
                
                var player = goalie?.Player;
                GoalieSeasonWinsLosses = player?.SeasonStatistics.GetMatchStatistics(team.MatchOutcome).ToString().GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();
                // The jersey number is fit to two characters and, unlike the other team strings,
                // gets no AppendZeroByteCharacter.
                GoalieJerseyNumber = player?.JerseyNumber.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right);
            }

            /// <summary>
            /// Takes the first character of the already padded Name; when no team was given, Name
            /// is null and reading this throws.
            /// </summary>
            public char InitialName => Name[0];
            public string ShortName { get; }
            public string Name { get; }
            public string WinsLosses { get; }
            public string GoalieSeasonWinsLosses { get; }
            public string GoalieJerseyNumber { get; }
            public short Rank => 0;
        }

        public short GoalieSubstitutionsCount => (short)boxScore.Teams.Values.Sum(x => x.Substitutions);

        /// <summary>
        /// Counts goals by summing each player's GoalIds across both teams, so players holding 2
        /// and 1 goal ids give 3.
        /// </summary>
        public short GoalsCount => (short)boxScore.Teams.Values.SelectMany(x => x.Players).Sum(x => x.Value.GoalIds.Count);

        public short PenaltiesCount => (short)boxScore.Teams.Values.Sum(x => x.Penalties);

        public short PowerPlaysCount => (short)boxScore.Teams.Values.Sum(x => x.PowerPlayOpportunities);

        public short PeriodsCount => (short)gameInfoValue.Periods.Count;

        public short GoaltendersCount => (short)boxScore.Teams.SelectMany(x => x.Value.Goalies).Count(x => x.Value.Player.IsActive && x.Value.Player.Participated);

        public string GameDate => gameInfoValue.GameScheduledOnLocal.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture).AppendZeroByteCharacter();

        public string GameLocation => gameInfoValue.GameLocation.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();

        public string GameVenue => gameInfoValue.GameVenue.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();

        public string GameStartTime => gameInfoValue.GameScheduledOnLocal.ToString("hh:mm tt", CultureInfo.InvariantCulture).AppendZeroByteCharacter();

        /// <summary>
        /// A missing end time becomes the default DateTime, which formats as 12:00 AM.
        /// </summary>
        public string GameEndTime => gameInfoValue.GameEndTimeLocal.GetValueOrDefault().ToString("hh:mm tt", CultureInfo.InvariantCulture).AppendZeroByteCharacter();

        /// <summary>
        /// The hh specifier takes only the hours component, so a duration of 2 h 35 min gives
        /// 02:35, which is then space-filled to width 8; whole days are dropped.
        /// </summary>
        public string GameDuration => gameInfoValue.GameDuration.ToString("hh\\:mm").GetSubstringFilledIfShorterOrNull(8, ' ', PadDirection.Right).AppendZeroByteCharacter();

        /// <summary>
        /// Takes the first eight characters of FixtureId; an id shorter than eight makes Substring
        /// throw.
        /// </summary>
        public string GameId => gameInfoValue.FixtureId.Substring(0, 8).AppendZeroByteCharacter();

        public int Attendance => gameInfoValue.Attendance;

        public byte GameFlags => (byte)gameInfoValue.GameType;

        public byte IsGameFinalized => (byte)(gameInfoValue.IsFinalized ? 1 : 0);

        public Official[] Officials => gameInfoValue.Officials.Select(x => new Official($"{x.FirstName} {x.LastName}")).GetSubListFilledIfShorter(8, () => new Official(string.Empty)).ToArray();
        
        /// <summary>
        /// A star whose id is not among the home team's players is built against the away team
        /// without further check; fewer than three stars are filled with Star.Empty.
        /// </summary>
        public Star[] ThreeStars => boxScore.ThreeStars.Select(x => boxScore.HomeTeam.Players.ContainsKey(x) ? new Star(boxScore.HomeTeam, x) 
                                                                                                              : new Star(boxScore.AwayTeam, x)).GetSubListFilledIfShorter(3, Star.Empty).ToArray();

        /// <summary>
        /// Period starts in UTC, ordered by sequence number and encoded as hour*100+minute, so
        /// 19:35 becomes 1935; unused slots up to six are 0. PeriodsEnds uses the same encoding.
        /// </summary>
        public short[] PeriodsStarts => gameInfoValue.Periods.Values.OrderBy(x => x.SequenceNumber).Select(x => (short)(x.StartTimeUtc.Hour * 100 + x.StartTimeUtc.Minute)).GetSubListFilledIfShorter(6, () => (short)0).ToArray();

        public short[] PeriodsEnds => gameInfoValue.Periods.Values.OrderBy(x => x.SequenceNumber).Select(x => (short)(x.EndTimeUtc.Hour * 100 + x.EndTimeUtc.Minute)).GetSubListFilledIfShorter(6, () => (short)0).ToArray();

        public class Star
        {
            public Star(BoxScoreModels.Team team, System.Guid playerId)
            {
                TeamAdvantage = team.TeamAdvantage == Domain.Shared.Enums.TeamAdvantage.Home ? (short)1 : (short)0;
                JerseyNumber = team.Players[playerId].JerseyNumber.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right).AppendZeroByteCharacter();
            }

            private Star()
            {
                // The empty star fills its jersey slot with zero characters rather than spaces.
                JerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(2, '\0', PadDirection.Right).AppendZeroByteCharacter();
            }
            public short TeamAdvantage { get; }
            public string JerseyNumber { get; }
            public static Star Empty() => new Star();
        }
    }
}
