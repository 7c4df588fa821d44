/*
 * Contract for one fixture's game: start it in master or slave mode, switch mode later, stop it,
 * process commands and read all its events.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;


namespace QuadeTra.LiveStats.GameServer
{
    public interface IGameController
    {
        string FixtureId { get; }

        void Start(ControllerMode mode);
        void Stop();

        CommandResult ProcessCommand(Command command);
        Event[] GetAllEvents();

        void SwitchMode(ControllerMode mode);

        bool IsMaster { get; }
    }

    public enum ControllerMode
    {
        Master,
        Slave
    }
}
