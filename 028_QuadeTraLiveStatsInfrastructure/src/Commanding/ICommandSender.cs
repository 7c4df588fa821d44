using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    /// <summary>
    /// Sends commands over the bus and waits for their results on a per-connection queue that
    /// Start opens and Stop closes.
    /// </summary>
    public interface ICommandSender
    {
        void Start(string connectionId);

        void Stop(string connectionId);

        Task<CommandResultDto> SendAndWait(Command command);

        Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand);
    }
}
