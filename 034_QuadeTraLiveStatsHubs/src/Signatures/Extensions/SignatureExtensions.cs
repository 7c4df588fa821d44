/*
 * Converts signature models between the service layer and the hub layer. Whole signatures and
 * statuses convert from service to hub only, while ids convert in both directions.
 */
using System;
using HubSignature = QuadeTra.LiveStats.Hubs.Signatures.Models.Signature;
using HubSignatureId = QuadeTra.LiveStats.Hubs.Signatures.Models.SignatureId;
using HubSignatureStatus = QuadeTra.LiveStats.Hubs.Signatures.Models.SignatureStatus;
using ServiceSignature = QuadeTra.LiveStats.Signatures.Models.Signature;
using ServiceSignatureId = QuadeTra.LiveStats.Signatures.Models.SignatureId;
using ServiceSignatureStatus = QuadeTra.LiveStats.Signatures.Models.SignatureStatus;

namespace QuadeTra.LiveStats.Hubs.Signatures.Extensions;

public static class SignatureExtensions
{
	public static HubSignature ToHubSignature(this ServiceSignature value)
	{
		return new HubSignature { Data = value.Data, Status = value.Status.ToHubSignatureStatus(), Id = value.Id.ToHubSignatureId() };
	}

	public static HubSignatureStatus ToHubSignatureStatus(this ServiceSignatureStatus value)
	{
		// Each of the three statuses maps to the hub status of the same name; any other value
		// throws ArgumentOutOfRangeException, so a new service status needs a case here.
		return value switch
		{
			ServiceSignatureStatus.Pending => HubSignatureStatus.Pending,
			ServiceSignatureStatus.Signed => HubSignatureStatus.Signed,
			ServiceSignatureStatus.Absent => HubSignatureStatus.Absent,
			_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
		};
	}

	public static HubSignatureId ToHubSignatureId(this ServiceSignatureId value)
	{
		// An id carries only its Type string, so the two id conversions round-trip it unchanged.
		return new HubSignatureId { Type = value.Type };
	}

	public static ServiceSignatureId ToServiceSignatureId(this HubSignatureId value)
	{
		return new ServiceSignatureId { Type = value.Type };
	}
}
