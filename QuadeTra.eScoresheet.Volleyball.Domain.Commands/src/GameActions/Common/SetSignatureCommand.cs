/*
 * Serializable command attaching a signature of a given type to an action.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

[DataContract]
public sealed class SetSignatureCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "signatureType")]
    public SignatureType SignatureType { get; set; }

    /// <summary>
    /// Sent as a plain string under the name signatureDataUrl; this class neither checks nor parses
    /// it.
    /// </summary>
    [DataMember(Name = "signatureDataUrl")]
    public string SignatureDataUrl { get; set; }
}
