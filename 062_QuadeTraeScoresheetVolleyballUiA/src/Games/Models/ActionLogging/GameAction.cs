/*
 * Abstract base for the actions in the game log. It fixes the ID, game-set number and time at
 * construction, and carries the shared score, court state, flags and workflow state. It registers
 * the concrete action types as known types for the data-contract serializer, so a value typed as
 * GameAction can carry any of them. Subclasses report their kind through the abstract Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// Represents an item containing information about an action logged during a game.
    /// </summary>
    [KnownType(typeof(CoinTossAction))]
    [KnownType(typeof(LineupAction))]
    [KnownType(typeof(RallyAction))]
    [KnownType(typeof(SanctionAction))]
    [KnownType(typeof(StartGamesetAction))]
    [KnownType(typeof(EndGamesetAction))]
    [KnownType(typeof(EndMatchAction))]
    [KnownType(typeof(SubstitutionAction))]
    [KnownType(typeof(TimeoutAction))]
    [KnownType(typeof(ProtestAction))]
    [KnownType(typeof(MedicalAssistanceAction))]
    [KnownType(typeof(MedicalTimeoutAction))]
    [KnownType(typeof(RecoveryInterruptionAction))]
    [KnownType(typeof(ChallengeAction))]
    [KnownType(typeof(CourtSwitchAction))]
    public abstract class GameAction : IIdentifiable<Guid>
    {
        [DataMember(Name="type")]
        public abstract ActionType Type { get; }

        [DataMember(Name="id")]
        public Guid Id { get; set; }

        [DataMember(Name="time")]
        public DateTime Time { get; }

        [DataMember(Name="gamesetNumber")]
        public int GamesetNumber { get; }

        [DataMember(Name="isTiebreak")]
        public bool IsTiebreak { get; set; }

        [DataMember(Name="flags")]
        public List<FlagMessage> Flags { get; set; }

        [DataMember(Name="isWorkflowFinished")]
        public bool IsWorkflowFinished { get; set; }

        [DataMember(Name="actionNumber")]
        public int ActionNumber { get; set; }
        
        [DataMember(Name = "courtState")]
        public CourtState CourtState { get; set; }
        
        [DataMember(Name = "score")]
        public Score Score { get; set; }

        protected GameAction(Guid id, int gamesetNumber, DateTime time)
        {
            Id = id;
            GamesetNumber = gamesetNumber;
            Time = time;
            // Flags starts as an empty list, so TryUpdateFlag can search and change it without a
            // null check.
            Flags = new();
        }

        /// <summary>
        /// Adds or removes a flag of the given type and returns true only when the list changed.
        /// For example, asking to add a flag that is already present, or to remove one that is
        /// absent, returns false and leaves Flags untouched.
        /// </summary>
        public bool TryUpdateFlag(bool shouldBeAdded, FlagType flagType)
        {
            bool containsFlag = Flags.Exists(f => f.FlagType == flagType);
            if (shouldBeAdded & containsFlag || !shouldBeAdded && !containsFlag)
            {
                return false;
            }
            
            if (shouldBeAdded)
            {
                Flags.Add(new(flagType));
            }
            else
            {
                // RemoveAll drops every flag of that type, so duplicates added directly through
                // the public Flags list are removed too.
                Flags.RemoveAll(f => f.FlagType == flagType);
            }

            return true;
        }
    }
}
