/*
 * Contract for executing one game command without returning a result.
 */
using QuadeTra.LiveStats.DataContracts.Commands;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public interface ICommandExecutor
    {
        void Execute(Command command);
    }
}
