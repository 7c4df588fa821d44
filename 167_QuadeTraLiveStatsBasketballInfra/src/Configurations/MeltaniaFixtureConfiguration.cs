using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
   /// <summary>
   /// Same jump ball handling as the Altavel fixture configuration.
   /// </summary>
   public class MeltaniaFixtureConfiguration : FixtureConfiguration
    {
        public override ActionSubtypeDto JumpBallTurnoverType => ActionSubtypeDto.JumpBallPossessionEndOther;
    }
}
