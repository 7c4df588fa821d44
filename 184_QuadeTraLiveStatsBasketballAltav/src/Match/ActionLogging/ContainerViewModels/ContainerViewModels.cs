/*
 * Defines the serializable base type for entries in the game action log, plus a concrete entry
 * that marks the final box. Each concrete container supplies the abstract type, completeness, game
 * time and master action id. Id and OrderNumber are plain settable values that GameActionsLog
 * assigns when it adds, inserts or moves a container. The KnownType list lets a data contract
 * serializer write and read derived instances held through the base type.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    /// <summary>
    /// A new container subclass needs its own KnownType entry here, or the serializer rejects it
    /// when it sits behind an ActionContainerViewModel reference.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FinalBoxContainerViewModel))]
    [KnownType(typeof(FoulContainerViewModel))]
    [KnownType(typeof(FreeThrowContainerViewModel))]
    [KnownType(typeof(GameEndContainerViewModel))]
    [KnownType(typeof(JumpBallContainerViewModel))]
    [KnownType(typeof(JumpBallSituationContainerViewModel))]
    [KnownType(typeof(PeriodEndContainerViewModel))]
    [KnownType(typeof(PeriodStartContainerViewModel))]
    [KnownType(typeof(ScoringActionContainerViewModel))]
    [KnownType(typeof(ShotContainerViewModel))]
    [KnownType(typeof(SubstitutionsContainerViewModel))]
    [KnownType(typeof(StartingFiveContainerViewModel))]
    [KnownType(typeof(TimeOutContainerViewModel))]
    [KnownType(typeof(TurnoverContainerViewModel))]
    [DebuggerDisplay("ID={Id}, Order={OrderNumber}, Type={Type,nq}")]
    public abstract class ActionContainerViewModel : IIdentifiable<int>
    {
        [DataMember(IsRequired = true, Name = "type")]
        public abstract ContainerType Type { get; }

        [DataMember(IsRequired = true, Name = "isComplete")]
        public abstract bool IsComplete { get; }

        [DataMember(IsRequired = true, Name = "gameTime")]
        public abstract InGameTimeViewModel GameTime { get; }

        /// <summary>
        /// This is a method rather than a property, so it carries no DataMember and is not written
        /// out.
        /// </summary>
        public abstract int MasterActionId();

        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// OrderNumber, not Id, gives a container's place in the log; GameActionsLog spaces
        /// appended entries 1000 apart and halves gaps on insert.
        /// </summary>
        [DataMember(IsRequired = true, Name = "orderNumber")]
        public int OrderNumber { get; set; }

        [DataMember(IsRequired = true, Name = "flags")]
        public GameActionFlagDto[] Flags
        {
            // This is recomputed through GetFlags on every read, so there is no stored array to
            // keep in sync.
            get { return GetFlags(); }
        }

        [DataMember(Name = "team1ShootingDirection", IsRequired = true)]
        public LocationDto Team1ShootingDirection { get; set; }

        [DataMember(Name = "team2ShootingDirection", IsRequired = true)]
        public LocationDto Team2ShootingDirection { get; set; }

        /// <summary>
        /// The base returns an empty array rather than null, so containers that don't override this
        /// serialize an empty flag list.
        /// </summary>
        protected virtual GameActionFlagDto[] GetFlags()
        {
            return new GameActionFlagDto[0];
        }
    }

    [DataContract]
    public class FinalBoxContainerViewModel : ActionContainerViewModel
    {
        [DataMember(Name = "finalBoxTimeUtc")]
        public DateTime FinalBoxTimeUtc { get; }
        private readonly PeriodViewModel period;

        public override ContainerType Type => ContainerType.FinalBox;
        /// <summary>
        /// The game time is the end time of the period passed in, and it is null when that period
        /// was null.
        /// </summary>
        public override InGameTimeViewModel GameTime => period?.GetEndTime();
        public override int MasterActionId() => 0;
        /// <summary>
        /// A final box entry counts as complete as soon as it exists.
        /// </summary>
        public override bool IsComplete => true;

        public FinalBoxContainerViewModel(PeriodViewModel lastPeriod, DateTime finalBoxTimeUtc)
        {
            this.period = lastPeriod;
            FinalBoxTimeUtc = finalBoxTimeUtc;
        }
    }
}
