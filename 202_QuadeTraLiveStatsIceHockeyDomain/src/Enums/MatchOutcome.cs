using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// How the game ended for one team.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum MatchOutcome
    {
        [EnumMember]
        Win,

        [EnumMember]
        Lose,

        [EnumMember]
        Draw,
    }
}
