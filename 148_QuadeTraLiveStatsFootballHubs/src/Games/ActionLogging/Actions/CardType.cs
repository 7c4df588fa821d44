/*
 * Lists the four card kinds a booking can record, exposed as a data-contract enum.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public enum CardType
    {
        [DataMember]
        Yellow,

        [DataMember]
        Red,

        [DataMember]
        SecondYellow,

        [DataMember]
        SinBin
    }
}
