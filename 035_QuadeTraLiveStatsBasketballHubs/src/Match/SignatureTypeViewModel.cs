/*
 * Serializable pairing of a signature type with its signature id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Hubs.Signatures.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public sealed class SignatureTypeViewModel
{
    /// <summary>
    /// Both members are required, so object initializers must set them.
    /// </summary>
    [DataMember(IsRequired = true, Name = "signatureType")]
    public required SignatureType SignatureType { get; set; }

    [DataMember(IsRequired = true, Name = "signatureId")]
    public required SignatureId SignatureId { get; set; }
}
