/*
 * Holds the substitution fields shared by the insert and edit events, namely clock, team,
 * substitution type, optional outgoing and incoming players and the user flag. Both subclasses
 * serialize these under the same member names.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class SubstitutionInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected SubstitutionInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Copies each argument to its property with no checks, and a null player id on either side
        /// is kept as null.
        /// </summary>
        protected SubstitutionInsertedEditedEventBase(TimeSpan gameClock, TeamId teamId,
            SubstitutionType substitutionType, Guid? playerOut, Guid? playerIn, bool isUserFlagged)
        {
            GameClock = gameClock;
            TeamId = teamId;
            SubstitutionType = substitutionType;
            PlayerOut = playerOut;
            PlayerIn = playerIn;
            IsUserFlagged = isUserFlagged;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerOut")]
        public Guid? PlayerOut { get; set; }

        [DataMember(Name = "playerIn")]
        public Guid? PlayerIn { get; set; }

        [DataMember(Name = "substitutionType")]
        public SubstitutionType SubstitutionType { get; set; }

        /// <summary>
        /// Set from the constructor argument, so an edit or insert can record the flag as either
        /// true or false.
        /// </summary>
        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }
    }
}
