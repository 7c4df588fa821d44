using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

/// <summary>
/// The main configuration for a FIBA fixture
/// </summary>
public sealed class FibaFixtureConfiguration : FixtureConfiguration
{
    /// <summary>
    /// A jump ball turnover is recorded with the head coach subtype rather than a subtype of its
    /// own.
    /// </summary>
    public override ActionSubtypeDto JumpBallTurnoverType => ActionSubtypeDto.HeadCoach;
}
