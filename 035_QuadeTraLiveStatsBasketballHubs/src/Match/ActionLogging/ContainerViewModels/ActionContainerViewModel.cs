using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    /// <summary>
    /// Base for every container sent to the scorer's screen; each concrete subtype must be listed
    /// as a known type here, or the data contract serializer rejects it when it is sent through a
    /// base-typed member.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FinalBoxContainerViewModel))]
    [KnownType(typeof(FoulContainerViewModel))]
    [KnownType(typeof(FreeThrowContainerViewModel))]
    [KnownType(typeof(GameEndContainerViewModel))]
    [KnownType(typeof(GameEarlyEndContainerViewModel))]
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
    [KnownType(typeof(HeadCoachChallengeContainerViewModel))]
    [KnownType(typeof(ParticipationContainerViewModel))]
    [KnownType(typeof(FightingFoulContainerViewModel))]
    [DebuggerDisplay("ID={Id}, Order={OrderNumber}, Type={Type,nq}")]
    public abstract class ActionContainerViewModel : IIdentifiable<int>
    {
        /// <summary>
        ///     Gets the type.
        /// </summary>
        /// <value>
        ///     The type.
        /// </value>
        [DataMember(IsRequired = true, Name = "type")]
        public abstract ContainerType Type { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance is complete.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is complete; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true, Name = "isComplete")]
        public abstract bool IsComplete { get; }

        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        /// <summary>
        ///     Gets or sets the order number.
        /// </summary>
        /// <value>
        ///     The order number.
        /// </value>
        [DataMember(IsRequired = true, Name = "orderNumber")]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Computed on every read and serialized as a required member, so subclasses without flags
        /// still send an empty array rather than null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "flags")]
        public FlagViewModel[] Flags => GetFlags();

        /// <summary>
        ///     Gets the game time.
        /// </summary>
        /// <value>
        ///     The game time.
        /// </value>
        [DataMember(IsRequired = true, Name = "gameTime")]
        public abstract InGameTimeViewModel GameTime { get; }

        /// <summary>
        /// Gets the master action identifier.
        /// </summary>
        /// <returns></returns>
        protected abstract int GetMasterActionId();

        /// <summary>
        /// Gets the action identifier for the Primary (Master) action (namely FREETO or FOUL)
        /// </summary>
        /// <value>
        /// The master  action identifier.
        /// </value>
        [DataMember(IsRequired = true, Name = "masterActionId")]
        public int MasterActionId => GetMasterActionId();

        /// <summary>
        ///     Shooting direction of team1, this value should stay the same when logging actions
        ///     for a half of match even though Team1 and Team2 play sides, only changed once the match
        ///     go into the second half of match
        /// </summary>
        [DataMember(Name = "team1ShootingDirection", IsRequired = true)]
        public LocationDto Team1ShootingDirection { get; set; }

        /// <summary>
        ///     Shooting direction of team2, this value should stay the same when logging actions
        ///     for a half of match even though Team1 and Team2 play sides, only changed once the match
        ///     go into the second half of match
        /// </summary>
        [DataMember(Name = "team2ShootingDirection", IsRequired = true)]
        public LocationDto Team2ShootingDirection { get; set; }

        /// <summary>
        /// Subclasses override this to report flags; the default is an empty array, so HasFlags
        /// returns false.
        /// </summary>
        protected virtual FlagViewModel[] GetFlags()
        {
            return [];
        }

        /// <summary>
        /// True when any flag type on this container matches any of the given types; with no
        /// arguments, or with no flags, it returns false.
        /// </summary>
        public bool HasFlags(params GameActionFlagDto[] flags)
        {
            return GetFlags().Select(f => f.Type).Intersect(flags).Any();
        }
    }
}
