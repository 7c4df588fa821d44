/*
 * Carries the same inherited payload as the connected model, under a separate serializable type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public class InterfaceDisconnectedModel : InterfaceConnectionModelBase
    {
    }
}
