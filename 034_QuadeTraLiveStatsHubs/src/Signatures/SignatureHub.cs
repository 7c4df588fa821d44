/*
 * Hub methods that clients invoke to read, clear and store a fixture's signatures. Each method
 * converts hub ids to service ids, calls ISignatureService and maps any result back to hub models.
 * Every method catches any exception, logs it with the fixture id, and throws a HubException built
 * by HubHelper. SignalR passes the HubException message, the localized text plus the inner
 * message, on to the caller. The RequestMetadata parameter is accepted but never read.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Hubs.Signatures.Extensions;
using QuadeTra.LiveStats.Hubs.Signatures.Models;
using QuadeTra.LiveStats.Signatures;
using Signature = QuadeTra.LiveStats.Signatures.Models.Signature;
using SignatureStatus = QuadeTra.LiveStats.Signatures.Models.SignatureStatus;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Resources = QuadeTra.LiveStats.Hubs.Properties.Resources;

namespace QuadeTra.LiveStats.Hubs.Signatures;

public sealed class SignatureHub(ILogger<SignatureHub> logger, ISignatureService signatureService) : Hub
{
	public Models.Signature Get(RequestMetadata requestMetadata, string fixtureId, SignatureId signatureId)
	{
		try
		{
			// Catching Exception here also wraps failures from the mapping extensions, such as a
			// status with no hub counterpart.
			return signatureService.Get(fixtureId, signatureId.ToServiceSignatureId()).ToHubSignature();
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while getting signature.", fixtureId);
			// HubException is used because SignalR forwards its message to the calling client,
			// while other exception types reach the client without their message.
			throw HubHelper.Failure(Resources.Signatures_Could_not_get_signature, ex);
		}
	}

	public Models.Signature[] GetMultiple(RequestMetadata requestMetadata, string fixtureId, SignatureId[] signatureIds)
	{
		try
		{
			// Ids are converted before the service call and results after it; the order and length
			// of the returned array follow whatever the service yields.
			return signatureService
				.GetMultiple(fixtureId, signatureIds.Select(x => x.ToServiceSignatureId()).ToArray())
				.Select(x => x.ToHubSignature())
				.ToArray();
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while getting signatures.", fixtureId);
			throw HubHelper.Failure(Resources.Signatures_Could_not_get_signatures, ex);
		}
	}

	public void Clear(RequestMetadata requestMetadata, string fixtureId, SignatureId signatureId)
	{
		try
		{
			signatureService.Clear(fixtureId, signatureId.ToServiceSignatureId());
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while clearing signature.", fixtureId);
			throw HubHelper.Failure(Resources.Signatures_Could_not_clear_signature, ex);
		}
	}

	public void ClearMultiple(RequestMetadata requestMetadata, string fixtureId, SignatureId[] signatureIds)
	{
		try
		{
			signatureService.ClearMultiple(fixtureId, signatureIds.Select(x => x.ToServiceSignatureId()).ToArray());
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while clearing signatures.", fixtureId);
			throw HubHelper.Failure(Resources.Signatures_Could_not_clear_signatures, ex);
		}
	}

	public void SaveSigned(RequestMetadata requestMetadata, string fixtureId, SignatureId signatureId, string data)
	{
		try
		{
			// The hub builds the service model itself, so the client supplies only the data and
			// the status is always Signed.
			signatureService.Save(fixtureId, new Signature { Data = data, Status = SignatureStatus.Signed, Id = signatureId.ToServiceSignatureId() });
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while saving signature.", fixtureId);
			throw HubHelper.Failure(Resources.Signatures_Could_not_save_signature, ex);
		}
	}

	public void SaveAbsent(RequestMetadata requestMetadata, string fixtureId, SignatureId signatureId)
	{
		try
		{
			// An absent signature stores no data; both save methods report failures with the same
			// resource message.
			signatureService.Save(fixtureId, new Signature { Data = null, Status = SignatureStatus.Absent, Id = signatureId.ToServiceSignatureId() });
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "[{fixtureId}] Error while saving signature.", fixtureId);
			throw HubHelper.Failure(Resources.Signatures_Could_not_save_signature, ex);
		}
	}
}
