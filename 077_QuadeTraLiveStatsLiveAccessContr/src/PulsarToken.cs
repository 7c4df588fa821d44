/*
 * Token response contract with snake_case keys, mapped the same way for DataContract and
 * System.Text.Json serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.LiveAccess.Contracts.V1;

[DataContract]
public sealed record PulsarToken
{
	[DataMember(Name = "access_token")]
	[JsonPropertyName("access_token")]
	public string? AccessToken { get; init; }

	/// <summary>
	/// Not nullable, so a missing key yields zero.
	/// </summary>
	[DataMember(Name = "expires_in")]
	[JsonPropertyName("expires_in")]
	public int ExpiresIn { get; init; }

	[DataMember(Name = "token_type")]
	[JsonPropertyName("token_type")]
	public string? TokenType { get; init; }
}
