/*
 * Infrastructure command to take master for one fixture's game.
 */
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class TakeMasterCommand : InfrastructureCommand, IObjectWithFixtureId
    {
        public string FixtureId { get; set; }
    }
}
