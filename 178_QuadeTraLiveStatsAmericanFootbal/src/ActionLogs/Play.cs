/*
 * Models one play in a drive: its type, status, team, down, line of scrimmage, first-down line,
 * clock readings, possession outcome and an internal list of string flags. GetLastPossession
 * decides who has the ball after the play, checking the recovery team first, then the loss flag,
 * then the play's team. LastTryingToScoreTeam falls back to the play team on its first read, and
 * TryUpdateFlag changes the flag list only when that makes a difference. The event-argument
 * classes below wrap a play with fixture, correlation id and time for added, changed, deleted and
 * moved notifications.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    /// <summary>
    /// Shows the down name when DownNumber is set, otherwise the play type name, followed by the
    /// line of scrimmage. The nq specifier drops the quotes around the method's string.
    /// </summary>
    [DebuggerDisplay("{GetPlayDebugText(),nq} &  @ {" + nameof(LineOfScrimmage) + "}")]
    public class Play : IIdentifiable<Guid>
    {
        public Play(Guid playId)
        {
            Id = playId;

            // Flags is get-only, so this list is the only one it will ever hold.
            Flags = new List<string>();
        }

        public Guid Id { get; set; }

        public Guid DriveId { get; set; }

        public PlayType PlayType { get; set; }

        public PlayStatus Status { get; set; }

        public TeamId TeamId { get; set; }

        public DownNumber? DownNumber { get; set; }

        public YardLine LineOfScrimmage { get; set; }

        public YardLine FirstDownLine { get; set; }

        public Guid StartingGameActionId { get; set; }

        public bool PossessionLoss { get; set; }

        public ActionType? Outcome { get; set; }

        public bool FlagThrown { get; set; }

        public Period Period { get; set; }

        public uint? StartGameClockMs { get; set; }

        public uint? EndGameClockMs { get; set; }

        /// <summary>
        ///     It can become signaled that a team has recovered a ball, in which case it may have happened between plays and is
        ///     not known until the next play.
        /// </summary>
        public TeamId? PossessionAfterRecover { get; set; }

        /// <summary>
        /// On the first read with no stored value, the getter writes TeamId into the backing field,
        /// so the result stays fixed after that. For example, read it while TeamId is TeamOne, then
        /// change TeamId to TeamTwo, and it still returns TeamOne.
        /// </summary>
        public TeamId LastTryingToScoreTeam
        {
          get => this.lastTryingToScoreTeam ??= TeamId;
          set => this.lastTryingToScoreTeam = value;
        }

        /// <summary>
        /// A recovery team takes precedence, then a possession loss gives TeamId.GetOppositeTeam(),
        /// and otherwise TeamId is returned. For example, PossessionLoss true with
        /// PossessionAfterRecover set to TeamOne returns TeamOne.
        /// </summary>
        public TeamId GetLastPossession()
        {
            if (PossessionAfterRecover.HasValue)
                return PossessionAfterRecover.GetValueOrDefault();
            if (PossessionLoss)
                return TeamId.GetOppositeTeam();

            return TeamId;
        }

        public bool IsFirstInDrive { get; set; }
        public bool IsLastInDrive { get; set; }

        public PlayDefinition NextPlayDefinition { get; set; }

        internal List<string> Flags { get; }

        private TeamId? lastTryingToScoreTeam;

        private string GetPlayDebugText()
        {
            return this.DownNumber.HasValue
              ? Enum.GetName(typeof (DownNumber), this.DownNumber.Value)
              : Enum.GetName(typeof (PlayType), this.PlayType);
        }

        /// <summary>
        /// Returns false and leaves Flags unchanged when the flag is already in the requested
        /// state; otherwise it adds or removes the flag and returns true. Because adding an
        /// existing flag is refused, this method never creates duplicates.
        /// </summary>
        public bool TryUpdateFlag(string flag,
            bool shouldBeAdded)
        {
            if (shouldBeAdded && Flags.Contains(flag) ||
                !shouldBeAdded && !Flags.Contains(flag)) return false;

            if (shouldBeAdded)
                Flags.Add(flag);
            else Flags.Remove(flag);

            return true;
        }
    }

    public class PlayAddedEventArgs
    {
        public PlayAddedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            Play play,
            Guid? previousPlayId)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            Play = play;
            PreviousPlayId = previousPlayId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public Play Play { get; }
        public DateTime TimeActualUtc { get; set; }
        public Guid? PreviousPlayId { get; }
    }

    public class PlayChangedEventArgs
    {
        public PlayChangedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            Play play)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            Play = play;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; set; }
        public Play Play { get; }
    }

    public class PlayDeletedEventArgs
    {
        public PlayDeletedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            Play play,
            bool isReplaced)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            Play = play;
            IsReplaced = isReplaced;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; set; }
        public Play Play { get; }
        public bool IsReplaced { get; set; }
    }

    public class PlayMovedEventArgs
    {
        public PlayMovedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            Play play,
            Guid? previousPlayId)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            Play = play;
            PreviousPlayId = previousPlayId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public Play Play { get; }
        public DateTime TimeActualUtc { get; set; }
        public Guid? PreviousPlayId { get; }
    }
}
