/*
 * Marks an existing game action, picked by its inherited id, as confirmed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class ConfirmGameActionCommand : UpdateGameActionCommandBase
    {
    }
}
