/*
 * Serializable empty subclass whose only data is the base class's three inherited members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public class InterfaceConnectedModel : InterfaceConnectionModelBase
    {
    }
}
