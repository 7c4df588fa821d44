/*
 * Registers the score and players-on-court aggregators through AsAggregator, the action flags and
 * the actions flagger. Nine flags are registered as IFlag, so resolving IEnumerable<IFlag> yields
 * all nine; resolving a single IFlag yields the last one, InvalidHeadCoachChallengeFlag.
 */
using Autofac;

using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    internal class SupportAggregatorsRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ScoreService>()
                .AsAggregator();

            builder.RegisterType<PlayersOnCourtReadModelAggregator>()
                .AsAggregator();

            builder.RegisterType<EjectedPlayerFlag>()
                .As<IFlag>();
            builder.RegisterType<PlayerNotOnCourtFlag>()
                .As<IFlag>();
            builder.RegisterType<InvalidFreeThrowTeamFlag>()
                .As<IFlag>();
            builder.RegisterType<FreeThrowNotLinkedToFoulFlag>()
                .As<IFlag>();
            builder.RegisterType<AheadOfPreviousGameActionFlag>()
                .As<IFlag>();
            builder.RegisterType<InvalidActionPossessionFlag>()
                .As<IFlag>();
            builder.RegisterType<GameClockZeroFlag>()
                .As<IFlag>();
            builder.RegisterType<SequentialSubstitutionRemovalFlag>()
                .As<IFlag>();
            // Registered only as itself, so it is not among the IFlag instances and must be
            // resolved by its concrete type.
            builder.RegisterType<InvalidSubstitutionFlag>()
                .AsSelf();
            builder.RegisterType<InvalidHeadCoachChallengeFlag>()
                .As<IFlag>();

            builder.RegisterType<ActionsFlagger>()
                .As<IActionsFlagger>();

            base.Load(builder);
        }
    }
}
