using System.Runtime.Serialization;
using QuadeTra.LiveStats.License.Contracts;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

/// <summary>
/// Only members marked DataMember are serialized, and they go out under the Name given, so renaming
/// a property keeps the wire name while editing Name breaks clients.
/// </summary>
[DataContract]
public sealed class UserAuthenticationConfiguration
{
    /// <summary>
    /// The domain used by the client to initialize the authentication process.
    /// This will usually be the same as <see cref="TokenExchangeDomain"/>.
    /// </summary>
    [DataMember(Name = "domain")]
    public required string Domain { get; set; }

    /// <summary>
    /// The domain used by the client to exchange the temporary authorization code for an access
    /// and identity token and to refresh the expires access token.
    /// This will usually be the same as <see cref="Authentication.Configuration.OAuthSettings.Domain"/>.
    /// </summary>
    [DataMember(Name = "tokenExchangeDomain")]
    public string? TokenExchangeDomain { get; set; }

    /// <summary>
    /// Not required, so it may be null, unlike the required sign-in settings below.
    /// </summary>
    [DataMember(Name = "loginOutcomeUrl")]
    public string? LoginOutcomeUrl { get; set; }

    [DataMember(Name = "clientId")]
    public required string ClientId { get; set; }

    /// <summary>
    /// Required members must be set in the object initializer, or the code does not compile.
    /// </summary>
    [DataMember(Name = "scope")]
    public required string Scope { get; set; }

    [DataMember(Name = "audience")]
    public required string Audience { get; set; }

    [DataMember(Name = "organization")]
    public required string Organization { get; set; }
}
