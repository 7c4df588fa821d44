/*
 * Update command that adds no fields beyond UpdateGameActionCommandBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class ConfirmPenaltyShootoutGoalCommand : UpdateGameActionCommandBase
{
}
