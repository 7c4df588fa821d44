/*
 * Registers basketball services in an Autofac container: a single shared output content builder
 * provider and a basketball aggregator made by a factory method. The factory builds one feed
 * client and passes it twice to fill two constructor roles. That client reads basketball input
 * connections and decodes messages with the basketball serializer.
 */
using Autofac;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Domain.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Infrastructure.RegistrationModules
{
    public class BasketballRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<OutputContentBuilderProvider>().AsImplementedInterfaces().SingleInstance();
            // No lifetime is set, so Autofac's default applies and every resolve runs
            // CreateAggregator again, with a new feed client each time.
            builder.Register(CreateAggregator).AsSelf().AsImplementedInterfaces();
        }

        private BasketballAggregator CreateAggregator(IComponentContext context)
        {
            var feedClient = CreateFeedClient(context);
            return new BasketballAggregator(
                feedClient,
                feedClient,
                context.Resolve<IPublishingService>(),
                new FileNameDecorator("bbgame"),
                new OutputContentBuilderProvider(),
                context.Resolve<IApplicationInformation>());
        }

        private FeedClientWithRequest CreateFeedClient(IComponentContext context)
        {
            return new FeedClientWithRequest(
                new InputConnectionServiceBySport(context.Resolve<InputConnectionRepository>(), SportType.Basketball),
                new BasketballMessageSerializer(),
                ParametersMessage.CreateDefault());
        }
    }
}
