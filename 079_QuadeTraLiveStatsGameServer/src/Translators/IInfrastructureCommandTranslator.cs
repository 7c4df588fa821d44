/*
 * Contract for turning an infrastructure command DTO received from the bus into its model command.
 */
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer.Commanding;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public interface IInfrastructureCommandTranslator
    {
        InfrastructureCommand ToModel(InfrastructureCommandDto commandDto);
    }
}
