/*
 * Infrastructure command with no members beyond the base command identifiers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class GetActiveGamesCommandDto : InfrastructureCommandDto { }
}
