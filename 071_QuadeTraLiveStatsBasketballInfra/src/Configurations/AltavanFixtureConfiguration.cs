/*
 * Reuses the base fixture configuration, changing only the jump ball turnover type to the jump
 * ball sequence subtype.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    public sealed class AltavanFixtureConfiguration : FixtureConfiguration
    {
        public override ActionSubtypeDto JumpBallTurnoverType => ActionSubtypeDto.JumpBallSequence;
    }
}
