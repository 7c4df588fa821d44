/*
 * Altavel fixture settings that change only the jump ball turnover subtype, reporting it as
 * JumpBallPossessionEndOther, and inherit everything else from FixtureConfiguration.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
   public sealed class AltavelFixtureConfiguration : FixtureConfiguration
    {
        public override ActionSubtypeDto JumpBallTurnoverType => ActionSubtypeDto.JumpBallPossessionEndOther;
    }
}
