/*
 * Runs before every incoming SignalR hub call: if the call resolves a fixture id, it opens that
 * game and registers the calling hub with the game manager, then lets the call continue down the
 * pipeline.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure
{
    using Microsoft.AspNet.SignalR.Hubs;

    using QuadeTra.LiveStats.Infrastructure.SignalR;

    public class GameLifecycleHubPipelineModule : HubPipelineModule
    {
        private readonly GameManager gameManager;

        public GameLifecycleHubPipelineModule(GameManager gameManager)
        {

            this.gameManager = gameManager;
        }

        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            string fixtureId = context.TryResolveFixtureId();
            // Calls that resolve no fixture id skip both steps but still reach the base pipeline.
            if (!string.IsNullOrEmpty(fixtureId))
            {
                gameManager.OpenGame(fixtureId);
                gameManager.RegisterHubClient(fixtureId, context.Hub);
            }
            return base.OnBeforeIncoming(context);
        }
    }
}
