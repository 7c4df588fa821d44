using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// A flag on a game action: its kind and the message shown with it (a validation error or the
    /// user's own flag).
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Flag
    {
        [DataMember(Name = "flagType")]
        public FlagType FlagType { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
