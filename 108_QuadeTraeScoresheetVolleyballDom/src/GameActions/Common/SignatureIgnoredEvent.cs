/*
 * Edit event recording that a signature of the given SignatureType was ignored. It derives from
 * ActionEditedEventBase and adds only the signature type, with no signature data.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public class SignatureIgnoredEvent : ActionEditedEventBase
{
    [DataMember(Name = "signatureType")]
    public SignatureType SignatureType { get; set; }

    public SignatureIgnoredEvent()
    {
    }

    public SignatureIgnoredEvent(SignatureType signatureType)
    {
        SignatureType = signatureType;
    }
}
