/*
 * Runs before every incoming hub invocation: when a fixture id can be resolved from the call
 * context, it opens that fixture's game and registers the invoking hub with it, then continues the
 * pipeline; calls without an id pass straight through.
 */
using QuadeTra.LiveStats.Infrastructure.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    public class GameLifecycleHubPipelineModule : HubPipelineModule
    {
        private readonly GameManager gameManager;

        public GameLifecycleHubPipelineModule(GameManager gameManager)
        {
            this.gameManager = gameManager;
        }

        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            string text = context.TryResolveFixtureId();
            if (!string.IsNullOrEmpty(text))
            {
                gameManager.OpenGame(text);
                gameManager.RegisterHubClient(text, context.Hub);
            }

            return base.OnBeforeIncoming(context);
        }
    }
}
