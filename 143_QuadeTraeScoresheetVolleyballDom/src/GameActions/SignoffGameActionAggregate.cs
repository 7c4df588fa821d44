/*
 * Adds one signature slot per signature type to a game action. SetSignature and IgnoreSignature
 * check the type against the subclass's IsSignatureAllowed and publish an event only when the
 * stored state would change. The registered handlers then replace the dictionary entry for that
 * type. Each type holds at most one container, either a data URL or an ignored marker.
 * AreSignaturesEqual lets subclasses compare an incoming list of containers with the stored
 * entries.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using System;
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions;

public abstract class SignoffGameActionAggregate : GameActionAggregate
{
    /// <summary>
    /// Keyed by signature type, so each set or ignore overwrites the earlier entry for that type.
    /// </summary>
    protected Dictionary<SignatureType, SignatureContainer> Signatures { get; set; } = new Dictionary<SignatureType, SignatureContainer>();

    protected SignoffGameActionAggregate(string fixtureId, Guid id) : base(fixtureId, id)
    {
        EventDispatcher.Register<SignatureSetEvent>(this, HandleEvent);
        EventDispatcher.Register<SignatureIgnoredEvent>(this, HandleEvent);
    }

    public void SetSignature(SignatureType signatureType, string signatureDataUrl)
    {
        // Setting also needs sign-off enabled in the game ruleset, a check IgnoreSignature does
        // not make.
        if (!IsSignatureAllowed(signatureType) || !GameRuleset.Ruleset.IsSignoffEnabled)
        {
            throw ErrorCodes.FormatException(ErrorCodes.Game.SignatureNotAllowed, Properties.Resources.Signature_NotAllowed, signatureType);
        }

        // Publishes if the type has no entry, the URL differs, or the entry is ignored. Setting
        // the same URL twice gives one event, and setting a URL after ignoring the type gives a
        // new one.
        if (!Signatures.TryGetValue(signatureType, out var previousSignature) ||
            previousSignature.DataUrl != signatureDataUrl ||
            previousSignature.IsIgnored
        )
        {
            PublishEvent(new SignatureSetEvent(signatureType, signatureDataUrl));
        }
    }

    public void IgnoreSignature(SignatureType signatureType)
    {
        if (!IsSignatureAllowed(signatureType))
        {
            throw ErrorCodes.FormatException(ErrorCodes.Game.SignatureNotAllowed, Properties.Resources.Signature_NotAllowed, signatureType);
        }

        // Publishes unless the type is already ignored, so ignoring it twice gives one event.
        if (!Signatures.TryGetValue(signatureType, out var previousSignature) ||
            !previousSignature.IsIgnored
        )
        {
            PublishEvent(new SignatureIgnoredEvent(signatureType));
        }
    }

    protected bool AreSignaturesEqual(List<SignatureContainer> signatures)
    {
        // Checks only the types in the given list: an empty list returns true, and stored types
        // missing from the list do not affect the result.
        foreach (var newSignature in signatures)
        {
            if (!Signatures.TryGetValue(newSignature.Type, out var previousSignature) ||
                newSignature.IsIgnored != previousSignature.IsIgnored ||
                newSignature.DataUrl != previousSignature.DataUrl
            )
            {
                return false;
            }
        }
        return true;
    }

    private void HandleEvent(SignatureSetEvent @event)
    {
        Signatures[@event.SignatureType] = new SignatureContainer(@event.SignatureType)
        {
            DataUrl = @event.SignatureDataUrl,
            IsIgnored = false
        };
    }

    private void HandleEvent(SignatureIgnoredEvent @event)
    {
        // An ignored entry discards any earlier data URL for that type.
        Signatures[@event.SignatureType] = new SignatureContainer(@event.SignatureType)
        {
            DataUrl = null,
            IsIgnored = true
        };
    }

    protected abstract bool IsSignatureAllowed(SignatureType signatureType);
}
