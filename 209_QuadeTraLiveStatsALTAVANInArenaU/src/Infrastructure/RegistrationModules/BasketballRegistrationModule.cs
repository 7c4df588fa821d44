/*
 * Registers the basketball feed client, file name decorator and output content builder provider as
 * single instances, and builds the basketball aggregator through a factory that wires the named
 * feed client to the publishing service and application information.
 */
using Autofac;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Infrastructure.RegistrationModules
{
	public class BasketballRegistrationModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// The name lets the aggregator factory resolve exactly this client.
			builder.RegisterType<BasketballFeedClient>()
				.Named<IFeedClient>("BasketballFeedClient")
				.AsImplementedInterfaces()
				.SingleInstance();

			builder.RegisterType<BasketballFileNameDecorator>()
				.AsImplementedInterfaces()
				.SingleInstance();

			builder.RegisterType<OutputContentBuilderProvider>()
				.AsImplementedInterfaces()
				.SingleInstance();

			// No lifetime is set, so Autofac's default applies and each resolve runs the factory
			// again.
			builder.Register(CreateAggregator)
				.AsSelf()
				.AsImplementedInterfaces();
		}

		private BasketballAggregator CreateAggregator(IComponentContext context)
		{
			// The decorator and provider are created fresh here rather than resolved, so the
			// aggregator does not share the registered single instances.
			return new BasketballAggregator(
				context.ResolveNamed<IFeedClient>("BasketballFeedClient"),
				context.Resolve<IPublishingService>(),
				new BasketballFileNameDecorator(),
				new OutputContentBuilderProvider(),
				context.Resolve<IApplicationInformation>());
		}
	}
}
