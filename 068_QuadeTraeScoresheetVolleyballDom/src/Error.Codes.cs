/*
 * Turns domain failures into DomainException instances that carry a numeric code. Each nested enum
 * holds one block of codes (GameSetup 10001xx, Gameset 10002xx, Game 10003xx, Aggregate 10004xx).
 * The extension methods beside each enum cast the chosen value to int for the exception's code.
 * Callers pick a value, call Exception or FormatException on it, and throw the result.
 */
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

public static class ErrorCodes
{
    public enum Aggregate
    {
        NotFound = 1000400,
        Deleted = 1000401,
        CannotBeDeleted = 1000402,
        WrongType = 1000403,
    }

    /// <summary>
    /// A null message falls back to the enum name, so Aggregate.NotFound.Exception(null) yields
    /// code 1000400 with the message "Error code: NotFound".
    /// </summary>
    public static DomainException Exception(this Aggregate errorCode, string message) => new((int) errorCode, message ?? $"Error code: {errorCode}");

    /// <summary>
    /// Only a null format triggers the fallback. Otherwise string.Format fills the placeholders
    /// from args, and it throws System.FormatException if the format refers to an argument index
    /// that args does not supply.
    /// </summary>
    public static DomainException FormatException(this Aggregate errorCode, string format, params object[] args) => new((int) errorCode, format == null ? $"Error code: {errorCode}" : string.Format(format, args));

    public enum GameSetup
    {
        RequiredField = 1000100,
        InvalidRulesetValues = 1000101,
        InvalidPlayerValues = 1000102,
        DuplicateIds = 1000103,
        DuplicateOfficials = 1000104,
    }

    public static DomainException Exception(this GameSetup errorCode, string message) => new((int) errorCode, message ?? $"Error code: {errorCode}");

    public static DomainException FormatException(this GameSetup errorCode, string format, params object[] args) => new((int) errorCode, format == null ? $"Error code: {errorCode}" : string.Format(format, args));
    
    public enum Game
    {
        RequiredField = 1000300,
        GamesetAlreadyStarted = 1000301,
        InvalidStartingLineupsValues = 1000302,
        InvalidCoinTossValues = 1000303,
        RallyNotStarted = 1000304,
        SubOutPlayerNotSet = 1000305, 
        PlayerAlreadySubstituted = 1000306,
        SubstitutionCannotBeConfirmed = 1000307,
        InvalidSubstitutionPlayerIds = 1000308,
        SignatureNotAllowed = 1000309,
    }

    public static DomainException Exception(this Game errorCode, string message) => new((int) errorCode, message ?? $"Error code: {errorCode}");

    public static DomainException FormatException(this Game errorCode, string format, params object[] args) => new((int) errorCode, format == null ? $"Error code: {errorCode}" : string.Format(format, args));

    public enum Gameset
    {
        GamesetNotInitialized = 1000200,
        GamesetNotStarted = 1000201,
        GamesetNotEnded = 1000202,
        GamesetNotConfirmed = 1000203,
    }

    public static DomainException Exception(this Gameset errorCode, string message) => new((int) errorCode, message ?? $"Error code: {errorCode}");
}
