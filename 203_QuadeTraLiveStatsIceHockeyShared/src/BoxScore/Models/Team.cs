/*
 * Models one team's box-score line and works out nearly all of its numbers on demand from the
 * player and goalie dictionaries. SumPerPeriod builds each per-period array by adding the matching
 * entries of every player's or goalie's array. Each total either sums one of those arrays or sums
 * a single counter across members. Nothing is cached, so every read walks the dictionaries again.
 * ClearStats resets the goalie ids, the power-play opportunity array and the outcome, then has
 * every goalie and player clear itself for the given period count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public class Team : IPlayerStats, IGoalieStats
    {
        /// <summary>
        /// Starts with empty dictionaries and a zero-length opportunity array, so until ClearStats
        /// runs every total reads 0 and every per-period array is empty.
        /// </summary>
        public Team()
        {
            Players = new Dictionary<Guid, Player>();
            Goalies = new Dictionary<Guid, Goalie>();
            PowerPlayOpportunitiesPerPeriod = new int[0];
        }

        public String ExternalId { get; internal set; }

        public String Name { get; internal set; }

        public String ShortName { get; internal set; }

        /// <summary>
        /// Null when Name is null; an empty Name throws IndexOutOfRangeException because index 0
        /// does not exist.
        /// </summary>
        public char? InitialName => Name?[0];

        public String ShortCode { get; internal set; }

        public String LongCode { get; internal set; }

        public MatchStatistics ConferenceStatistics { get; internal set; }

        public MatchStatistics OverallStatistics { get; internal set; }

        public Boolean IsExhibitionGame { get; internal set; }

        public TeamAdvantage TeamAdvantage { get; internal set; }

        public TeamId TeamId { get; internal set; }

        public MatchOutcome? MatchOutcome { get; internal set; }

        public Dictionary<Guid, Player> Players { get; internal set; }

        public Dictionary<Guid, Goalie> Goalies { get; internal set; }

        public Guid CurrentGoalieId { get; internal set; }

        public Guid PreviousGoalieId { get; internal set; }

        /// <summary>
        /// The only per-period counter that is stored rather than derived; ClearStats sets its
        /// length, and it stays zero-length until then.
        /// </summary>
        public int PowerPlayOpportunities => PowerPlayOpportunitiesPerPeriod.Sum();

        public int[] PowerPlayOpportunitiesPerPeriod { get; internal set; }

        public int ShotsOnGoal => ShotsOnGoalPerPeriod.Sum();

        /// <summary>
        /// Totals like this one sum a single counter on each player rather than a per-period array,
        /// so the team has no per-period breakdown for them.
        /// </summary>
        public int PenaltyShotsOnGoal => Players.Values.Sum(x => x.PenaltyShotsOnGoal);

        public int Goals => GoalsPerPeriod.Sum();

        public int GameTyingGoals { get; }

        public int PenaltyShotGoals => Players.Values.Sum(x => x.PenaltyShotGoals);

        public int UnassistedGoals => Players.Values.Sum(x => x.UnassistedGoals);

        public int EmptyNetGoals => Players.Values.Sum(x => x.EmptyNetGoals);

        public int HatTrickGoals => Players.Values.Sum(x => x.HatTrickGoals);

        public int GameWinningGoals => Players.Values.Sum(x => x.GameWinningGoals);

        public int OverTimeGoals => Players.Values.Sum(x => x.OverTimeGoals);

        public int FirstGoals => Players.Values.Sum(x => x.FirstGoals);

        public int DelayedPenaltyGoals => Players.Values.Sum(x => x.DelayedPenaltyGoals);

        public int ShootoutGoals => Players.Values.Sum(x => x.ShootoutGoals);

        public int Assists => AssistsPerPeriod.Sum();

        public int Blocks => BlocksPerPeriod.Sum();

        public int Penalties => PenaltiesPerPeriod.Sum();

        public int PenaltyMinutes => PenaltyMinutesPerPeriod.Sum();

        public int MinorPenalties => Players.Values.Sum(x => x.MinorPenalties);

        public int MajorPenalties => Players.Values.Sum(x => x.MajorPenalties);

        public int Disqualifications => Players.Values.Sum(x => x.Disqualifications);

        public int MatchPenalties => Players.Values.Sum(x => x.MatchPenalties);

        public int GameMisconducts => Players.Values.Sum(x => x.GameMisconducts);

        public int Misconducts => Players.Values.Sum(x => x.Misconducts);

        public int PowerPlayGoals => PowerPlayGoalsPerPeriod.Sum();

        public int ShortHandedGoals => ShortHandedGoalsPerPeriod.Sum();

        public int PowerPlayShots => PowerPlayShotsPerPeriod.Sum();

        public int ShortHandedShots => ShortHandedShotsPerPeriod.Sum();

        /// <summary>
        /// Example: 5 face-offs won and 3 lost across the periods gives 8.
        /// </summary>
        public int FaceOffs => FaceOffsWon + FaceOffsLost;

        public int FaceOffsWon => FaceOffsWonPerPeriod.Sum();

        public int FaceOffsLost => FaceOffsLostPerPeriod.Sum();

        public int FaceOffsWonWhileShortHanded => Players.Values.Sum(x => x.FaceOffsWonWhileShortHanded);

        public int FaceOffsWonAtEvenStrength => Players.Values.Sum(x => x.FaceOffsWonAtEvenStrength);

        public int FaceOffsWonAtPowerPlay => Players.Values.Sum(x => x.FaceOffsWonAtPowerPlay);

        public int OnIcePlus => Players.Values.Sum(x => x.OnIcePlus);

        public int OnIceMinus => Players.Values.Sum(x => x.OnIceMinus);

        public int Points => Players.Values.Sum(x => x.Points);

        public int[] ShotsOnGoalPerPeriod => SumPerPeriod(Players.Values, x => x.ShotsOnGoalPerPeriod);

        public int[] GoalsPerPeriod => SumPerPeriod(Players.Values, x => x.GoalsPerPeriod);

        public int[] AssistsPerPeriod => SumPerPeriod(Players.Values, x => x.AssistsPerPeriod);

        public int[] BlocksPerPeriod => SumPerPeriod(Players.Values, x => x.BlocksPerPeriod);

        public int[] PenaltiesPerPeriod => SumPerPeriod(Players.Values, x => x.PenaltiesPerPeriod);

        public int[] PenaltyMinutesPerPeriod => SumPerPeriod(Players.Values, x => x.PenaltyMinutesPerPeriod);

        public int[] PowerPlayGoalsPerPeriod => SumPerPeriod(Players.Values, x => x.PowerPlayGoalsPerPeriod);

        public int[] ShortHandedGoalsPerPeriod => SumPerPeriod(Players.Values, x => x.ShortHandedGoalsPerPeriod);

        public int[] PowerPlayShotsPerPeriod => SumPerPeriod(Players.Values, x => x.PowerPlayShotsPerPeriod);

        public int[] ShortHandedShotsPerPeriod => SumPerPeriod(Players.Values, x => x.ShortHandedShotsPerPeriod);

        public int[] FaceOffsWonPerPeriod => SumPerPeriod(Players.Values, x => x.FaceOffsWonPerPeriod);

        public int[] FaceOffsLostPerPeriod => SumPerPeriod(Players.Values, x => x.FaceOffsLostPerPeriod);

        /// <summary>
        /// Goals allowed and saves come only from the Goalies dictionary, so with no goalies these
        /// read 0.
        /// </summary>
        public int GoalsAllowed => GoalsAllowedPerPeriod.Sum();

        public int ShortHandedGoalsAllowed => Goalies.Values.Sum(x => x.ShortHandedGoalsAllowed);

        public int PowerPlayGoalsAllowed => Goalies.Values.Sum(x => x.PowerPlayGoalsAllowed);

        public int ShootoutGoalsAllowed => Goalies.Values.Sum(x => x.ShootoutGoalsAllowed);

        public int PenaltyShotsAllowed => Goalies.Values.Sum(x => x.PenaltyShotsAllowed);

        public int PenaltyShotSituations => Goalies.Values.Sum(x => x.PenaltyShotSituations);

        public int EmptyNetGoalsAllowed => Goalies.Values.Sum(x => x.EmptyNetGoalsAllowed);

        public int UnassistedGoalsAllowed => Goalies.Values.Sum(x => x.UnassistedGoalsAllowed);

        public int HatTrickGoalsAllowed => Goalies.Values.Sum(x => x.HatTrickGoalsAllowed);

        public int GameWinningGoalsAllowed => Goalies.Values.Sum(x => x.GameWinningGoalsAllowed);

        public int OverTimeGoalsAllowed => Goalies.Values.Sum(x => x.OverTimeGoalsAllowed);

        public int FirstGoalsAllowed => Goalies.Values.Sum(x => x.FirstGoalsAllowed);

        public int DelayedPenaltyGoalsAllowed => Goalies.Values.Sum(x => x.DelayedPenaltyGoalsAllowed);

        public int GameTyingGoalsAllowed => Goalies.Values.Sum(x => x.GameTyingGoalsAllowed);

        public int Saves => SavesPerPeriod.Sum();

        public int Substitutions => Goalies.Values.Sum(x => x.Substitutions);

        public int[] GoalsAllowedPerPeriod => SumPerPeriod(Goalies.Values, x => x.GoalsAllowedPerPeriod);

        public int[] SavesPerPeriod => SumPerPeriod(Goalies.Values, x => x.SavesPerPeriod);

        /// <summary>
        /// Prefers LongCode; when it is null, empty or whitespace, ShortCode is returned as it is,
        /// which may itself be null.
        /// </summary>
        public String GetTeamCode()
        {
            return String.IsNullOrWhiteSpace(LongCode) ? ShortCode : LongCode;
        }

        /// <summary>
        /// Resets the team for a fresh count: periodCount sets the length of the opportunity array
        /// and is passed on to every goalie and player.
        /// </summary>
        internal void ClearStats(int periodCount, Guid teamPlayerId)
        {
            PreviousGoalieId = teamPlayerId;
            // The starter is the first goalie whose Player.IsStarter is true, in dictionary
            // enumeration order; if none is flagged, or there are no goalies, CurrentGoalieId
            // falls back to teamPlayerId, the same id PreviousGoalieId gets.
            CurrentGoalieId = Goalies.Values.FirstOrDefault(x => x.Player.IsStarter)?.PlayerId ?? teamPlayerId;
            PowerPlayOpportunitiesPerPeriod = new int[periodCount];
            MatchOutcome = null;

            // Goalies are cleared before players, and each one receives the same periodCount as
            // the opportunity array.
            foreach (var goalie in Goalies.Values) goalie.ClearStats(periodCount);
            foreach (var player in Players.Values) player.ClearStats(periodCount);
        }

        /// <summary>
        /// Adds arrays element by element across members: players with GoalsPerPeriod [1,0,2] and
        /// [0,1,0] give [1,1,2], and Goals then sums that to 4. The first member's array length
        /// fixes the period count, so every other member's array must be at least that long or
        /// indexing throws IndexOutOfRangeException; extra entries in longer arrays are ignored.
        /// </summary>
        private static int[] SumPerPeriod<T>(IEnumerable<T> source, Func<T, int[]> selector)
        {
            if (source == null) throw new InvalidOperationException("source cannot be null");
            // With an empty source the period count is zero, so an empty array is returned.
            var periodCount = source.Any() ? selector(source.First()).Length : 0;
            // The selector runs once per member per period and source is enumerated again for each
            // index, so the cost grows with members times periods on every property read.
            return Enumerable.Range(0, periodCount).Select(i => source.Select(x => selector(x)[i]).Sum()).ToArray();
        }
    }
}
