/*
 * Defines the two stream types and maps them to and from lower-case names identical to their
 * EnumMember values.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.LiveAccess.Contracts.V1;

public enum LiveAccessStreamType
{
	[EnumMember(Value = "ably")]
	Ably,
	[EnumMember(Value = "pulsar")]
	Pulsar,
}

public static class LiveAccessStreamTypeExtensions
{
	/// <summary>
	/// A value cast from an integer outside the enum reaches the discard arm and throws
	/// NotImplementedException.
	/// </summary>
	public static string ToName(this LiveAccessStreamType data)
	{
		return data switch
		{
			LiveAccessStreamType.Ably => "ably",
			LiveAccessStreamType.Pulsar => "pulsar",
			_ => throw new NotImplementedException()
		};
	}

	/// <summary>
	/// Parsing ignores case, so "Pulsar" becomes Pulsar; null throws ArgumentNullException and
	/// unknown names throw NotSupportedException.
	/// </summary>
	public static LiveAccessStreamType ToStreamType(this string streamType)
	{
		ArgumentNullException.ThrowIfNull(streamType);

		return streamType.ToLowerInvariant() switch
		{
			"ably" => LiveAccessStreamType.Ably,
			"pulsar" => LiveAccessStreamType.Pulsar,
			_ => throw new NotSupportedException($"The Stream type '{streamType}' is not supported."),
		};
	}
}
