/*
 * Edit event recording a signature of a given SignatureType together with its data as a string.
 * SignatureIgnoredEvent, by contrast, carries the type alone.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public class SignatureSetEvent : ActionEditedEventBase
{
    [DataMember(Name = "signatureType")]
    public SignatureType SignatureType { get; set; }

    /// <summary>
    /// Stored as the string passed in; no format check is made here.
    /// </summary>
    [DataMember(Name = "signatureDataUrl")]
    public string SignatureDataUrl { get; set; }

    public SignatureSetEvent()
    {
    }

    public SignatureSetEvent(SignatureType signatureType, string signatureDataUrl)
    {
        SignatureType = signatureType;
        SignatureDataUrl = signatureDataUrl;
    }
}
