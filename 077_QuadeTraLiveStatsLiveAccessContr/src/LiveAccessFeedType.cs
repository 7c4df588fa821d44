/*
 * Defines the two feed kinds and converts them to and from lower-case names that match their
 * EnumMember values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LiveAccess.Contracts.V1;

public enum LiveAccessFeedType
{
	[EnumMember(Value = "heartbeat")]
	Heartbeat,
	[EnumMember(Value = "events")]
	Events,
}

public static class LiveAccessFeedTypeExtensions
{
	public static string ToName(this LiveAccessFeedType data)
	{
		return data switch
		{
			LiveAccessFeedType.Heartbeat => "heartbeat",
			LiveAccessFeedType.Events => "events",
			_ => throw new NotImplementedException()
		};
	}

	/// <summary>
	/// Matching ignores case, so "Events" and "EVENTS" both parse; null throws
	/// ArgumentNullException and any other name throws NotSupportedException.
	/// </summary>
	public static LiveAccessFeedType ToLiveAccessFeedType(this string feedName)
	{
		ArgumentNullException.ThrowIfNull(feedName);

		return feedName.ToLowerInvariant() switch
		{
			"heartbeat" => LiveAccessFeedType.Heartbeat,
			"events" => LiveAccessFeedType.Events,
			_ => throw new NotSupportedException($"The Live Access Feed '{feedName}' is not supported."),
		};
	}
}
