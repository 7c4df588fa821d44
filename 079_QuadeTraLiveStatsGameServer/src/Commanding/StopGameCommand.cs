/*
 * Infrastructure command to stop hosting one fixture's game.
 */
using QuadeTra.LiveStats.DataContracts;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class StopGameCommand : InfrastructureCommand, IObjectWithFixtureId
    {
        public string FixtureId { get; set; }
    }
}
