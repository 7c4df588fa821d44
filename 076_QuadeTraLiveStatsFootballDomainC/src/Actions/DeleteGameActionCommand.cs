/*
 * Deletes an existing game action chosen by its inherited required game action id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class DeleteGameActionCommand : GameActionCommandBase
    {
    }
}
