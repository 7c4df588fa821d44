/*
 * Abstract layer over GameActionCommand that has no members of its own and only a protected
 * constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public abstract class UpdateGameActionCommand : GameActionCommand
{
    protected UpdateGameActionCommand()
    {
    }
}
