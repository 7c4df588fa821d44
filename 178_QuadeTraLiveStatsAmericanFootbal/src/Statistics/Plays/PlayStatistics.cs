/*
 * Gathers everything recorded for a single play. The constructor fixes its drive, play, team and
 * period, and the remaining members hold field positions, drive-order flags, and one statistics
 * model or array per kind of action. Kickoff and every array get an initializer, so they can be
 * read or enumerated without null checks unless a setter stores null. Pass, PassBreakUp,
 * FieldGoal, Down and Score have no initializer and keep their type's default until assigned.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PlayStatistics
    {
        public Guid DriveId { get; }

        public Guid PlayId { get; }

        public TeamId TeamId { get; }

        public Period Period { get; }

        /// <summary>
        /// This is nullable, so an end time that was never set can be told apart from
        /// TimeSpan.Zero.
        /// </summary>
        public TimeSpan? EndTime { get; set; }

        public YardLine LineOfScrimmage { get; set; }

        public YardLine EndYardLine { get; set; }

        public bool FirstInDrive { get; set; }

        public bool LastInDrive { get; set; }

        public PlayType PlayType { get; set; }

        public bool PossessionLoss { get; set; }
        
        public bool CommittedTurnover { get; set; }
        
        public bool NoStats { get; set; }

        public PassStatistics Pass { get; set; }

        public PassBreakUpStatistics PassBreakUp { get; set; }

        /// <summary>
        /// Unlike the other single-valued parts, Kickoff is created up front, so it is non-null
        /// even when nothing assigns it.
        /// </summary>
        public KickoffStatistics Kickoff { get; set; } = new KickoffStatistics();

        /// <summary>
        /// Array.Empty returns a shared zero-length array. Arrays cannot grow, so recording entries
        /// means assigning a new array through the setter, and the same holds for every array
        /// member below.
        /// </summary>
        public KickReturnStatistics[] KickoffReturns { get; set; } = Array.Empty<KickReturnStatistics>();

        public RushStatistics[] Rushes { get; set; } = Array.Empty<RushStatistics>();

        public PassQbHurryStatistics[] PassQbHurries { get; set; } = Array.Empty<PassQbHurryStatistics>();

        public ReceivingStatistics[] Receives { get; set; } = Array.Empty<ReceivingStatistics>();

        public InterceptionStatistics[] Interceptions { get; set; } = Array.Empty<InterceptionStatistics>();

        public FumbleStatistics[] Fumbles { get; set; } = Array.Empty<FumbleStatistics>();

        public ForcedFumbleStatistics[] ForcedFumbles { get; set; } = Array.Empty<ForcedFumbleStatistics>();

        public TackleStatistics[] Tackles { get; set; } = Array.Empty<TackleStatistics>();

        public MiscellaneousStatistics[] Miscellaneous { get; set; } = Array.Empty<MiscellaneousStatistics>();

        public PenaltyStatistics[] Penalties { get; set; } = Array.Empty<PenaltyStatistics>();

        /// <summary>
        /// Has no initializer, so it keeps its type's default until set.
        /// </summary>
        public FieldGoalStatistics FieldGoal { get; set; }

        public PuntStatistics[] Punts { get; set; } = Array.Empty<PuntStatistics>();

        public BlockStatistics[] Blocks { get; set; } = Array.Empty<BlockStatistics>();

        public KickReturnStatistics[] PuntReturns { get; set; } = Array.Empty<KickReturnStatistics>();

        public FumbleReturnStatistics[] FumbleReturns { get; set; } = Array.Empty<FumbleReturnStatistics>();

        public PatStatistics[] Pat { get; set; } = Array.Empty<PatStatistics>();

        public PatDefenseStatistics[] PatDefense { get; set; } = Array.Empty<PatDefenseStatistics>();

        public DownStatistics Down { get; set; }

        public ScoreStatistics Score { get; set; }
        
        /// <summary>
        /// These four identity values have no setters, so they cannot change after construction.
        /// </summary>
        public PlayStatistics(Guid driveId, Guid playId, TeamId teamId, Period period)
        {
            DriveId = driveId;
            PlayId = playId;
            TeamId = teamId;
            Period = period;
        }
    }
}
