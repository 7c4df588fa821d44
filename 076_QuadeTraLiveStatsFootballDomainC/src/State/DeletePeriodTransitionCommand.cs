/*
 * Deletes a period transition action; it has the same fields as DeleteGameActionCommand but is a
 * separate type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    [DataContract]
    public class DeletePeriodTransitionCommand : DeleteGameActionCommand
    {
    }
}
