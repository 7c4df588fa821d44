/*
 * Holds one player's box-score data for a game: identity and lineup details, lists of goal and
 * assist action ids, and stat counts. Most totals are summed from per-period arrays on each read,
 * and FaceOffs and Points combine those totals further. The period count given to the constructor
 * or to ClearStats fixes the length of every per-period array. ClearStats zeroes the game stats
 * but keeps identity, lineup, position, role and SeasonStatistics. The goal and assist number
 * lookups read an id's position in the lists that ClearStats replaces.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;
using System.Linq;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public class Player : IPlayerStats
    {
        /// <summary>
        /// With zero periods every per-period array is empty, so each summed total reads 0 until
        /// ClearStats sizes the arrays.
        /// </summary>
        public Player()
            : this(0)
        {
        }

        /// <summary>
        /// Every per-period array gets periodCount entries, and a negative count throws on
        /// allocation. SeasonStatistics is created only here, because ClearStats leaves it alone.
        /// </summary>
        public Player(int periodCount)
        {
            SeasonStatistics = new PlayerStatistics();

            GoalIds = new List<Guid>();
            AssistIds = new List<Guid>();

            AssistsPerPeriod = new int[periodCount];
            BlocksPerPeriod = new int[periodCount];
            GoalsPerPeriod = new int[periodCount];
            ShotsOnGoalPerPeriod = new int[periodCount];
            PenaltiesPerPeriod = new int[periodCount];
            PenaltyMinutesPerPeriod = new int[periodCount];
            PowerPlayGoalsPerPeriod = new int[periodCount];
            ShortHandedGoalsPerPeriod = new int[periodCount];
            PowerPlayShotsPerPeriod = new int[periodCount];
            ShortHandedShotsPerPeriod = new int[periodCount];
            FaceOffsWonPerPeriod = new int[periodCount];
            FaceOffsLostPerPeriod = new int[periodCount];
        }

        public Guid PlayerId { get; internal set; }

        public Lineup? Lineup { get; internal set; }

        public bool IsActive { get; internal set; }

        public bool IsStarter { get; internal set; }

        public bool Participated { get; internal set; }

        /// <summary>
        /// Unlike most members, IsTeamPlayer and PlayerRole have public setters, so code outside
        /// the assembly can change them.
        /// </summary>
        public bool IsTeamPlayer { get; set; }

        public string FirstName { get; internal set; }

        public string LastName { get; internal set; }

        public string JerseyNumber { get; internal set; }

        public PlayerStatistics SeasonStatistics { get; internal set; }

        /// <summary>
        /// Order matters: GetGoalNumberThisGame uses an id's index in this list, and AssistIds is
        /// used the same way.
        /// </summary>
        public List<System.Guid> GoalIds { get; internal set; }

        public List<System.Guid> AssistIds { get; internal set; }

        public int ShotsOnGoal => ShotsOnGoalPerPeriod.Sum();

        public int[] ShotsOnGoalPerPeriod { get; internal set; }

        public int PenaltyShotsOnGoal { get; internal set; }

        public int Goals => GoalsPerPeriod.Sum();

        public int[] GoalsPerPeriod { get; internal set; }

        public int UnassistedGoals { get; internal set; }

        public int EmptyNetGoals { get; internal set; }

        public int HatTrickGoals { get; internal set; }

        public int GameWinningGoals { get; internal set; }

        public int OverTimeGoals { get; internal set; }

        public int FirstGoals { get; internal set; }

        public int DelayedPenaltyGoals { get; internal set; }

        public int GameTyingGoals { get; internal set; }

        public int ShootoutGoals { get; internal set; }

        public int PenaltyShotGoals { get; internal set; }

        public int Assists => AssistsPerPeriod.Sum();

        public int[] AssistsPerPeriod { get; internal set; }

        public int Blocks => BlocksPerPeriod.Sum();

        public int[] BlocksPerPeriod { get; internal set; }

        public int Penalties => PenaltiesPerPeriod.Sum();

        public int[] PenaltiesPerPeriod { get; internal set; }

        public int MinorPenalties { get; internal set; }

        public int MajorPenalties { get; internal set; }

        public int Misconducts { get; internal set; }

        public int GameMisconducts { get; internal set; }

        public int Disqualifications { get; internal set; }

        public int MatchPenalties { get; internal set; }

        public int PenaltyMinutes => PenaltyMinutesPerPeriod.Sum();

        public int[] PenaltyMinutesPerPeriod { get; internal set; }

        public int PowerPlayGoals => PowerPlayGoalsPerPeriod.Sum();

        public int[] PowerPlayGoalsPerPeriod { get; internal set; }

        public int ShortHandedGoals => ShortHandedGoalsPerPeriod.Sum();

        public int[] ShortHandedGoalsPerPeriod { get; internal set; }

        public int PowerPlayShots => PowerPlayShotsPerPeriod.Sum();

        public int[] PowerPlayShotsPerPeriod { get; internal set; }

        public int ShortHandedShots => ShortHandedShotsPerPeriod.Sum();

        public int[] ShortHandedShotsPerPeriod { get; internal set; }

        /// <summary>
        /// Sum of the won and lost totals; for example, won per period 3 and 2 with lost 1 and 4
        /// gives 5 + 5 = 10.
        /// </summary>
        public int FaceOffs => FaceOffsWon + FaceOffsLost;

        public int FaceOffsWon => FaceOffsWonPerPeriod.Sum();

        public int[] FaceOffsWonPerPeriod { get; internal set; }

        public int FaceOffsLost => FaceOffsLostPerPeriod.Sum();

        public int[] FaceOffsLostPerPeriod { get; internal set; }

        public int FaceOffsWonAtEvenStrength { get; internal set; }

        public int FaceOffsWonAtPowerPlay { get; internal set; }

        public int FaceOffsWonWhileShortHanded { get; internal set; }

        public int OnIcePlus { get; internal set; }

        public int OnIceMinus { get; internal set; }

        /// <summary>
        /// Goals plus assists, both summed from per-period arrays; 2 goals and 3 assists give 5.
        /// </summary>
        public int Points => this.Goals + this.Assists;

        public PlayerPosition Position { get; internal set; }

        public PlayerRole? PlayerRole { get; set; }

        /// <summary>
        /// Returns the 1-based position of the action id in AssistIds. With ids a, b, c, asking for
        /// b gives 2. An id not in the list gives 0, because IndexOf returns -1. A duplicate id
        /// reports its first position.
        /// </summary>
        public int GetAssistNumberThisGame(Guid assistActionId)
        {
            return this.AssistIds.IndexOf(assistActionId) + 1;
        }

        /// <summary>
        /// Works like GetAssistNumberThisGame but over GoalIds, so the result depends on the order
        /// ids were added and is 0 for an unknown id.
        /// </summary>
        public int GetGoalNumberThisGame(Guid scoringActionId)
        {
            return this.GoalIds.IndexOf(scoringActionId) + 1;
        }

        /// <summary>
        /// New list instances replace GoalIds and AssistIds, so any reference already taken to the
        /// old lists keeps their contents. PlayerId, Lineup, IsActive, IsStarter, Participated, the
        /// names, jersey number, Position, PlayerRole, IsTeamPlayer and SeasonStatistics are not
        /// touched.
        /// </summary>
        internal void ClearStats(int periodCount)
        {
            GoalIds = new List<Guid>();
            AssistIds = new List<Guid>();

            AssistsPerPeriod = new int[periodCount];
            BlocksPerPeriod = new int[periodCount];
            GoalsPerPeriod = new int[periodCount];
            ShotsOnGoalPerPeriod = new int[periodCount];
            PenaltiesPerPeriod = new int[periodCount];
            PenaltyMinutesPerPeriod = new int[periodCount];
            PowerPlayGoalsPerPeriod = new int[periodCount];
            ShortHandedGoalsPerPeriod = new int[periodCount];
            PowerPlayShotsPerPeriod = new int[periodCount];
            ShortHandedShotsPerPeriod = new int[periodCount];
            FaceOffsWonPerPeriod = new int[periodCount];
            FaceOffsLostPerPeriod = new int[periodCount];
            FaceOffsWonAtEvenStrength = 0;
            FaceOffsWonAtPowerPlay = 0;
            FaceOffsWonWhileShortHanded = 0;
            OnIcePlus = 0;
            OnIceMinus = 0;
            PenaltyShotsOnGoal = 0;
            UnassistedGoals = 0;
            PenaltyShotGoals = 0;
            MinorPenalties = 0;
            MajorPenalties = 0;
            Misconducts = 0;
            GameMisconducts = 0;
            MatchPenalties = 0;
            Disqualifications = 0;
            EmptyNetGoals = 0;
            HatTrickGoals = 0;
            GameWinningGoals = 0;
            OverTimeGoals = 0;
            FirstGoals = 0;
            DelayedPenaltyGoals = 0;
            GameTyingGoals = 0;
            ShootoutGoals = 0;
        }
    }
}
