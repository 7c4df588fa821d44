/*
 * Holds one live stream action entry: its type, subtype, qualifiers, team, player, period, clock
 * and UTC timestamps, plus ids of related and child actions. Equality compares Id together with
 * most content fields, so two snapshots of the same action compare unequal after a relevant edit,
 * while the hash uses only Id. Clone gives a copy whose qualifier list can change without touching
 * the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models
{
    public class LiveStreamAction : IIdentifiable<Guid>
    {
        public int ActionNumber { get; set; }

        public ActionType ActionType { get; set; }
        public ActionSubtype ActionSubtype { get; set; }

        public List<Qualifier> Qualifiers { get; set; }

        /// <summary>
        /// Depends on type. Sent as 1 or 0 Null means no set (CoinToss).
        /// </summary>
        public bool? Success { get; set; }

        /// <summary>
        /// Can be null for certain action types (CoinToss)
        /// </summary>
        public int? TeamNumber { get; set; }

        /// <summary>
        /// Can be null for certain action types (CoinToss)
        /// </summary>
        public int? Pno { get; set; }

        /// <summary>
        /// period number e.g. set 1, set 2, echange 1 etc
        /// </summary>
        public int PeriodNumber { get; set; }

        /// <summary>
        /// normal play, extra play, intermission
        /// </summary>
        public PeriodType PeriodType { get; set; }

        public TimeSpan GamesetClock { get; set; }

        public DateTime TimeActualUtc { get; set; }
        public DateTime? TimeEditedUtc { get; set; }
        public DateTime? TimeInsertedUtc { get; set; }
        public DateTime? TimeDeletedUtc { get; set; }

        public bool IsPossible { get; set; }

        public Guid? RelatedTeamActionId { get; set; }

        /// <summary>
        /// Keyed by ActionType, so an action holds at most one child of each type.
        /// </summary>
        public Dictionary<ActionType, Guid> ChildActions { get; set; }

        public LiveStreamAction(Guid id, ActionType actionType)
        {
            Id = id;
            ActionType = actionType;
            Qualifiers = new List<Qualifier>();
            ChildActions = new Dictionary<ActionType, Guid>();
        }

        public Guid Id { get; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is LiveStreamAction action))
            {
                return false;
            }

            // RelatedTeamActionId, ChildActions, TimeEditedUtc and TimeInsertedUtc are not part of
            // this comparison.
            return Id == action.Id &&
                   ActionNumber == action.ActionNumber &&
                   ActionType == action.ActionType &&
                   ActionSubtype == action.ActionSubtype &&
                   Success == action.Success &&
                   TeamNumber == action.TeamNumber &&
                   Pno == action.Pno &&
                   PeriodNumber == action.PeriodNumber &&
                   PeriodType == action.PeriodType &&
                   GamesetClock == action.GamesetClock &&
                   TimeActualUtc == action.TimeActualUtc &&
                   TimeDeletedUtc == action.TimeDeletedUtc &&
                   IsPossible == action.IsPossible &&
                   QualifiersEqual(Qualifiers, action.Qualifiers);
        }

        private static bool QualifiersEqual(List<Qualifier> qualifiers, List<Qualifier> newQualifiers)
        {
            if (qualifiers == newQualifiers)
            {
                return true;
            }

            if (qualifiers == null || newQualifiers == null)
            {
                return false;
            }

            // Order does not matter: counts must match and each qualifier must have a counterpart
            // with the same Name and Value.
            return qualifiers.Count == newQualifiers.Count &&
                   qualifiers.All(q1 =>
                                      newQualifiers.Exists(q2 => q2.Name == q1.Name && q2.Value == q1.Value)
                   );
        }

        public override int GetHashCode()
        {
            // Hashing on Id alone stays consistent with Equals, since equal actions always share
            // an Id.
            return Id.GetHashCode();
        }

        public LiveStreamAction Clone()
        {
            // MemberwiseClone is shallow, so ChildActions stays the same dictionary instance in
            // both objects.
            var clone = (LiveStreamAction) MemberwiseClone();
            // Only the qualifier list is replaced, with a new list holding the same elements.
            clone.Qualifiers = clone.Qualifiers.ToList();
            return clone;
        }
    }
}
