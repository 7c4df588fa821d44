/*
 * Declares a serializable data-contract enum of authentication kinds, with the single member
 * UserAuth.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    [DataContract]
    public enum AuthenticationType
    {
        [EnumMember]
        UserAuth,
    }
}
