/*
 * Registers the score and players-on-court aggregators, a set of action flags and the actions
 * flagger with Autofac when the container builder loads this module.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    using Autofac;

    public class SupportAggregatorsRegistrationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ScoreService>().AsAggregator<ScoreService>();
            builder.RegisterType<PlayersOnCourtReadModelAggregator>().AsAggregator<PlayersOnCourtReadModelAggregator>();

            // Several types share the IFlag service, so resolving IEnumerable<IFlag> yields all of
            // them, while resolving a single IFlag yields the last one registered.
            builder.RegisterType<EjectedPlayerFlag>().As<IFlag>();
            builder.RegisterType<PlayerNotOnCourtFlag>().As<IFlag>();
            builder.RegisterType<InvalidFreeThrowTeamFlag>().As<IFlag>();
            builder.RegisterType<FreeThrowNotLinkedToFoulFlag>().As<IFlag>();
            builder.RegisterType<AheadOfPreviousGameActionFlag>().As<IFlag>();
            builder.RegisterType<InvalidActionPossessionFlag>().As<IFlag>();
            builder.RegisterType<GameClockZeroFlag>().As<IFlag>();
            // Registered only under its own type, so it is left out of any IFlag collection and
            // must be requested directly.
            builder.RegisterType<InvalidSubstitutionFlag>().AsSelf();

            builder.RegisterType<ActionsFlagger>().As<IActionsFlagger>();

            base.Load(builder);
        }
    }
}
