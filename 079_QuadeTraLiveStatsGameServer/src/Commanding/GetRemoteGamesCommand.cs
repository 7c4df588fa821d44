/*
 * Infrastructure command with no payload, produced from a GetActiveGamesCommandDto.
 */
namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class GetRemoteGamesCommand : InfrastructureCommand
    {
    }
}
