/*
 * Serves EULA reads, signing and rejection, each by calling IEulaService. Any failure is logged
 * through a static logger and rethrown as a hub failure with a localized resource message and the
 * original exception.
 */
using System;
using QuadeTra.LiveStats.Eula.Interfaces;
using QuadeTra.LiveStats.Hubs.Eula.Models;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.Eula;

public sealed class EulaHub : Hub
{
    /// <summary>
    /// The logger is static, so one instance is shared by every hub instance, even though SignalR
    /// creates a new hub for each invocation.
    /// </summary>
    private static readonly ILogger _logger = LoggerManager.GetLogger<EulaHub>();

    private readonly IEulaService _eulaService;

    public EulaHub(IEulaService eulaService)
    {
        _eulaService = eulaService;
    }

    public EulaContentResultViewModel GetEula(RequestMetadata requestMetadata)
    {
        try
        {
            // Both service properties are read inside the try, so an exception thrown by either
            // getter reaches the catch.
            return new EulaContentResultViewModel
            {
                EulaAgreementRequired = _eulaService.EulaAgreementRequired,
                EulaContent = _eulaService.EulaContent
            };
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Couldn't get EULA.");
            throw HubHelper.Failure(Properties.Resources.Couldn_t_get_License_Agreement, ex);
        }
    }

    public void SignEula(RequestMetadata requestMetadata)
    {
        try
        {
            // The entry is logged before the call, so it appears even when SignEula then throws.
            _logger.Info("EULA signed");

            _eulaService.SignEula();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Couldn't sign EULA.");
            throw HubHelper.Failure(Properties.Resources.Couldn_t_sign_License_Agreement, ex);
        }
    }

    public void RejectEula(RequestMetadata requestMetadata)
    {
        try
        {
            // As with signing, the rejection is logged before the service call is made.
            _logger.Info("EULA rejected");

            _eulaService.RejectEula();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to reject EULA.");
            throw HubHelper.Failure(Properties.Resources.Couldn_t_reject_License_Agreement, ex);
        }
    }
}
