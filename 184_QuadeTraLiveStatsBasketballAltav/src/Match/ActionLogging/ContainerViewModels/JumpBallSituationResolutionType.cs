/*
 * How a jump-ball situation was resolved; None is 0 and so the default when unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public enum JumpBallSituationResolutionType
    {
        [EnumMember]
        None,

        [EnumMember]
        TurnoverWithSteal,

        [EnumMember]
        Rebound
    }
}
