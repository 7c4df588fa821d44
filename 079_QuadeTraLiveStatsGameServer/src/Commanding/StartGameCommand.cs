/*
 * Infrastructure command to start hosting one fixture's game.
 */
using QuadeTra.LiveStats.DataContracts;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class StartGameCommand : InfrastructureCommand, IObjectWithFixtureId
    {
        public string FixtureId { get; set; }
    }
}
