/*
 * Wires the volleyball feed client, the output content builder provider and the aggregator into an
 * Autofac container. The feed client is one shared instance, reachable by the name
 * VolleyballFeedClient under two interfaces. The aggregator factory resolves it by that name and
 * pairs it with the publishing service and the application information.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Infrastructure.RegistrationModules
{
    using Autofac;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing;

    public class VolleyballRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance on this single registration makes both named services resolve to the
            // same object, so the aggregator's feed client and its message retriever are one
            // instance.
            builder.RegisterType<VolleyballFeedClient>()
                .Named<IFeedClient>("VolleyballFeedClient")
                .Named<IFeedClientMessageRetriever>("VolleyballFeedClient")
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<OutputContentBuilderProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // No lifetime is set, so Autofac's default applies and each resolve runs
            // CreateAggregator again, building a new aggregator.
            builder.Register(CreateAggregator)
                .AsSelf()
                .AsImplementedInterfaces();
        }

        private VolleyballAggregator CreateAggregator(IComponentContext context)
        {
            // The decorator and the provider are created with new here rather than resolved from
            // the container; the decorator gets the same vbgame string that Game uses as its root
            // element name.
            return new VolleyballAggregator(
                context.ResolveNamed<IFeedClient>("VolleyballFeedClient"),
                context.ResolveNamed<IFeedClientMessageRetriever>("VolleyballFeedClient"),
                context.Resolve<IPublishingService>(),
                new FileNameDecorator("vbgame"),
                new OutputContentBuilderProvider(),
                context.Resolve<IApplicationInformation>());
        }
    }
}
