/*
 * Abstract base for game actions that own child actions. Subclasses must list their children and
 * support removing one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.FightingFoul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase
{
    /// <summary>
    /// Registers the concrete parent models with DataContractSerializer so they can be deserialized
    /// where a ParentGameAction or its base is declared. A new parent subtype needs its own
    /// KnownType entry here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SubstitutionModel))]
    [KnownType(typeof(FoulModel))]
    [KnownType(typeof(FreeThrowModel))]
    [KnownType(typeof(InitialJumpBallModel))]
    [KnownType(typeof(JumpBallSituationModel))]
    [KnownType(typeof(TurnoverModel))]
    [KnownType(typeof(ParticipationModel))]
    [KnownType(typeof(FightingFoulModel))]
    public abstract class ParentGameAction : GameAction
    {
        /// <summary>
        /// Subclasses decide which of their members count as children. The sequence may be empty
        /// when nothing is attached.
        /// </summary>
        public abstract IEnumerable<ChildGameAction> GetChildren();

        /// <summary>
        /// Each subclass defines how the given child is detached from its own state.
        /// </summary>
        public abstract void RemoveChild(ChildGameAction action);
    }
}
