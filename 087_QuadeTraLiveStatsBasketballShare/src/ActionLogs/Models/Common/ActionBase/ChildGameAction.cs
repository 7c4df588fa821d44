/*
 * Abstract base for game actions that hang off another action, adding a required "parentId" to the
 * common action contract.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase
{
    /// <summary>
    /// The KnownType list lets DataContractSerializer read these derived models wherever a
    /// ChildGameAction is declared. A new child subtype must be added here or it cannot be
    /// deserialized through this base type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AssistModel))]
    [KnownType(typeof(BlockModel))]
    [KnownType(typeof(FoulOnModel))]
    [KnownType(typeof(ReboundModel))]
    [KnownType(typeof(StealModel))]
    [KnownType(typeof(InitialJumpBallResultModel))]
    public abstract class ChildGameAction : GameAction
    {
        /// <summary>
        /// Required on deserialization, so a payload without "parentId" is rejected by the
        /// serializer.
        /// </summary>
        [DataMember(IsRequired = true, Name = "parentId")]
        public int ParentId { get; set; }
    }
}
