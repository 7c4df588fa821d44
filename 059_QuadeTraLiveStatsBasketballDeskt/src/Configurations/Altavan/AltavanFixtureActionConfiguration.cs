/*
 * Builds the Altavan set of fixture action rules. The action configuration creates one provider
 * each for field goals, fouls, turnovers and head coach challenges in its constructor and exposes
 * them as read-only properties. Each provider answers for men's, women's and wheelchair games.
 * Most of the providers route all three to a single Default value, so those categories share one
 * instance. The foul provider instead keeps separate Men and Women values and routes only
 * wheelchair games to Default. A fixture configuration subclass also records jump-ball turnovers
 * as the generic other-turnover subtype.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Match.FieldGoal;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Altavan
{
	public sealed class AltavanFixtureActionConfiguration : IFixtureActionConfiguration
	{
		public IGameSpecificConfiguration<FieldGoalConfiguration> FieldGoalConfiguration { get; }

		public IGameSpecificConfiguration<FoulConfiguration> FoulConfiguration { get; }

		public IGameSpecificConfiguration<TurnoverConfiguration> TurnoverConfiguration { get; }

		public IGameSpecificConfiguration<HeadCoachChallengeConfiguration> HeadCoachChallengeConfiguration { get; }

		public AltavanFixtureActionConfiguration()
		{
			FieldGoalConfiguration = new AltavanFixtureFieldGoalConfiguration();
			FoulConfiguration = new AltavanFixtureFoulConfiguration();
			TurnoverConfiguration = new AltavanFixtureTurnoverConfiguration();
			HeadCoachChallengeConfiguration = new AltavanFixtureHeadCoachChallengeConfiguration();
		}
	}

	public sealed class AltavanFixtureConfiguration : FixtureConfiguration
	{
		public override ActionSubtypeDto JumpBallTurnoverType => ActionSubtypeDto.OtherTurnover;
	}

	internal sealed partial class AltavanFixtureFieldGoalConfiguration: IGameSpecificConfiguration<FieldGoalConfiguration>
	{
		/// <summary>
		/// This is expression-bodied, so each read returns the instance that CreateDefault built
		/// once at construction. Changing Default therefore changes all three categories.
		/// </summary>
		public FieldGoalConfiguration Men => Default;

		public FieldGoalConfiguration Women => Default;

		public FieldGoalConfiguration Wheelchair => Default;

		public FieldGoalConfiguration Default { get; } = CreateDefault();
	}

	internal sealed class AltavanFixtureFoulConfiguration : IGameSpecificConfiguration<FoulConfiguration>
	{
		public FoulConfiguration Default { get; }

		public FoulConfiguration Men { get; }

		public FoulConfiguration Women { get; }

        /// <summary>
        /// Wheelchair games fall back to the default foul rules rather than having their own value.
        /// </summary>
        public FoulConfiguration Wheelchair => Default;
	}

	public sealed class AltavanFixtureHeadCoachChallengeConfiguration : IGameSpecificConfiguration<HeadCoachChallengeConfiguration>
	{
		public HeadCoachChallengeConfiguration Default { get; }

		public HeadCoachChallengeConfiguration Men => Default;

		public HeadCoachChallengeConfiguration Women => Default;

		public HeadCoachChallengeConfiguration Wheelchair => Default;

		public AltavanFixtureHeadCoachChallengeConfiguration()
		{
			// This is built once here, and Men, Women and Wheelchair all return this same object.
			Default = new HeadCoachChallengeConfiguration(0, skipChallenge: false);
		}
	}

	internal sealed class AltavanFixtureTurnoverConfiguration : IGameSpecificConfiguration<TurnoverConfiguration>
	{
		public TurnoverConfiguration Default { get; }

		public TurnoverConfiguration Men => Default;

		public TurnoverConfiguration Women => Default;

		public TurnoverConfiguration Wheelchair => Default;
	}
}
