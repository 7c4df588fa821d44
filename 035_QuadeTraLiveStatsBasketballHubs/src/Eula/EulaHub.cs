/*
 * A SignalR hub that exposes the EULA component to clients: reading its text and requirement flag,
 * signing it and rejecting it. Each method wraps a single component call in a try block. On
 * failure it logs the exception and rethrows it as a hub failure, with a resource message and the
 * original exception attached. The component is passed to the constructor and checked there before
 * it is stored.
 */
using Microsoft.AspNet.SignalR;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Hubs;
using IComponent = QuadeTra.LiveStats.Basketball.Eula.Eula;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.Eula
{
    public class EulaHub : Hub<IEulaHubClient>
    {
        private readonly IComponent _eulaComponent;
        private static readonly ILogger _logger = LoggerManager.GetLogger<EulaHub>();

        public EulaHub(IComponent eulaComponent)
        {
            Guard.ArgumentNotNull(eulaComponent, nameof(eulaComponent));
            _eulaComponent = eulaComponent;
        }

        public EulaContentResultViewModel GetEula(RequestMetadata requestMetadata)
        {
            try
            {
                // Both properties are read inside the try, so an exception from either one reaches
                // the client as the hub failure rather than as a raw error.
                return new EulaContentResultViewModel()
                {
                    EulaAgreementRequired = _eulaComponent.EulaAgreementRequired,
                    EulaContent = _eulaComponent.EulaContent
                };
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Couldn't get EULA.");
                throw HubHelper.Failure(Resources.Couldn_t_get_License_Agreement, ex);
            }
        }

        public void SignEula(RequestMetadata requestMetadata)
        {
            try
            {
                // "EULA signed" is logged before SignEula runs, so this entry appears even when
                // the call then throws; in that case an error entry follows it.
                _logger.Info("EULA signed");
                _eulaComponent.SignEula();
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Couldn't sign EULA.");
                throw HubHelper.Failure(Resources.Couldn_t_sign_License_Agreement, ex);
            }
        }

        public void RejectEula(RequestMetadata requestMetadata)
        {
            try
            {
                // As in SignEula, the info entry is written before the component call and does not
                // mean that the rejection succeeded.
                _logger.Info("EULA rejected");
                _eulaComponent.RejectEula();
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Failed to reject EULA.");
                throw HubHelper.Failure(Resources.Couldn_t_reject_License_Agreement, ex);
            }
        }
    }
}
