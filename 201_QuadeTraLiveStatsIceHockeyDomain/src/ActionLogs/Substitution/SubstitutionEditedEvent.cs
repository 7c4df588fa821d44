/*
 * Records a full edit of an existing substitution, carrying the shared substitution fields from
 * the base and no period or position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class SubstitutionEditedEvent : SubstitutionInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public SubstitutionEditedEvent()
        {
        }

        /// <summary>
        /// All six arguments are forwarded unchanged. The clock comes before the team here, which
        /// is the reverse of the order in PlayerSubstitutedEvent's constructor.
        /// </summary>
        public SubstitutionEditedEvent(TimeSpan gameClock, TeamId teamId, SubstitutionType substitutionType, Guid? playerOut, Guid? playerIn, bool isUserFlagged) : base(gameClock, teamId, substitutionType, playerOut, playerIn, isUserFlagged)
        {
        }
    }
}
