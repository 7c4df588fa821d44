/*
 * Infrastructure command to start one fixture's game in test mode.
 */
using QuadeTra.LiveStats.DataContracts;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class StartGameInTestModeCommand : InfrastructureCommand, IObjectWithFixtureId
    {
        public string FixtureId { get; set; }
    }
}
