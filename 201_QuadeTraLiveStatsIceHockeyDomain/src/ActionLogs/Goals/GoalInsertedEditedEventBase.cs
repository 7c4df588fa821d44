/*
 * Holds the goal details shared by the goal-inserted and goal-edited events as data-contract
 * properties. These are the team, clock, scorer, optional assists, the ice location of each
 * player, the net location, both lineups, and confirmation and user-flag states. The full
 * constructor copies each argument into its property one to one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class GoalInsertedEditedEventBase : IceHockeyEvent
    {
        /// <summary>
        /// Starts as an empty array so that a default-constructed event exposes no null lineup. The
        /// full constructor can still store null if null is passed in.
        /// </summary>
        [DataMember(Name = "teamOneLineup")]
        public Guid[] TeamOneLineup { get; set; } = new Guid[0];

        [DataMember(Name = "teamTwoLineup")]
        public Guid[] TeamTwoLineup { get; set; } = new Guid[0];

        [ExcludeFromCodeCoverage]
        protected GoalInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Each argument is assigned as given, with no validation, so null lineups or an empty
        /// scorer Guid are stored unchanged.
        /// </summary>
        protected GoalInsertedEditedEventBase(TeamId teamId, TimeSpan gameClock, Guid scoringPlayerId,
            Guid? primaryAssistPlayerId, Guid? secondaryAssistPlayerId, IceLocation scoringPlayerLocation,
            IceLocation primaryAssistLocation, IceLocation secondaryAssistLocation, NetLocation netLocation,
            Guid[] teamOneLineup, Guid[] teamTwoLineup, bool isConfirmed, bool isUserFlagged)
        {
            TeamId = teamId;
            GameClock = gameClock;
            ScoringPlayerId = scoringPlayerId;
            PrimaryAssistPlayerId = primaryAssistPlayerId;
            SecondaryAssistPlayerId = secondaryAssistPlayerId;
            ScoringPlayerLocation = scoringPlayerLocation;
            PrimaryAssistLocation = primaryAssistLocation;
            SecondaryAssistLocation = secondaryAssistLocation;
            NetLocation = netLocation;
            TeamOneLineup = teamOneLineup;
            TeamTwoLineup = teamTwoLineup;
            IsConfirmed = isConfirmed;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "scoringPlayerId")]
        public Guid ScoringPlayerId { get; set; }

        /// <summary>
        /// A null value means there is no assist. These are plain nullable values, not the
        /// SettableField wrappers used by GoalAssistsSetEvent.
        /// </summary>
        [DataMember(Name = "primaryAssistPlayerId")]
        public Guid? PrimaryAssistPlayerId { get; set; }

        [DataMember(Name = "secondaryAssistPlayerId")]
        public Guid? SecondaryAssistPlayerId { get; set; }

        [DataMember(Name = "scoringPlayerLocation")]
        public IceLocation ScoringPlayerLocation { get; set; }

        [DataMember(Name = "primaryAssistLocation")]
        public IceLocation PrimaryAssistLocation { get; set; }

        [DataMember(Name = "secondaryAssistLocation")]
        public IceLocation SecondaryAssistLocation { get; set; }

        [DataMember(Name = "netLocation")]
        public NetLocation NetLocation { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }

        /// <summary>
        /// Unlike GoalConfirmedEvent, this flag is publicly settable and comes from the constructor
        /// argument, so an inserted or edited goal can be unconfirmed.
        /// </summary>
        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; set; }
    }
}
