/*
 * Update command that adds no fields beyond UpdateGameActionCommandBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class RetakePenaltyCommand : UpdateGameActionCommandBase
{
}
