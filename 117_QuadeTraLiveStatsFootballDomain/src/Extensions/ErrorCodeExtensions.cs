/*
 * Turns a value of any error-code enum nested in ErrorCodes into a DomainException whose code is
 * the enum's integer value. Each overload takes an optional message and exception type. Without a
 * message, the text falls back to the enum's type name and member name joined by a dot. The chosen
 * type is applied through AddType, and the exception is returned for the caller to throw.
 */
using System.ComponentModel;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class ErrorCodeExtensions
    {
        /// <summary>
        /// For Setup codes the fallback reads Setup.&lt;member&gt;. The Localizable attribute marks
        /// the message as translatable text. A value with no named member prints as its number,
        /// because enum formatting falls back to digits.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Setup error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Setup)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Teams codes only a null message triggers the fallback, so an empty string stays the
        /// message as given.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Teams error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Teams)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Officials codes the integer cast keeps only the number, not which enum it came from.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Officials error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Officials)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Rules codes, omitting type gives ExceptionType.Default.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Rules error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Rules)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Game codes the fallback text is Game.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Game error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Game)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For GameAction codes the fallback text is GameAction.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.GameAction error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.GameAction)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Roles codes the fallback text is Roles.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Roles error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Roles)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Formations codes the fallback text is Formations.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Formations error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Formations)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Goals codes the fallback text is Goals.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Goals error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Goals)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Confirmation codes the fallback text is Confirmation.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Confirmation error,
            [Localizable(true)] string message = null, ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Confirmation)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Cards codes the fallback text is Cards.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Cards error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Cards)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Substitutions codes the fallback text is Substitutions.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Substitutions error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Substitutions)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Shots codes the fallback text is Shots.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Shots error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Shots)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Injury codes the fallback text is Injury.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Injury error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Injury)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Corner codes the fallback text is Corner.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Corner error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Corner)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For ThrowIn codes the fallback text is ThrowIn.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.ThrowIn error,
            [Localizable(true)] string message = null, ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.ThrowIn)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Penalty codes the fallback text is Penalty.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Penalty error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Penalty)}.{error}")
                    .AddType(type);

        /// <summary>
        /// Called with VarIsInProgress and no message, this would read
        /// VideoAssistantReferee.VarIsInProgress; ReviewableExtensions passes a resource string
        /// instead.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.VideoAssistantReferee error,
            [Localizable(true)] string message = null, ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.VideoAssistantReferee)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For Time codes the fallback text is Time.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.Time error, [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.Time)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For FreeKick codes the fallback text is FreeKick.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.FreeKick error,
            [Localizable(true)] string message = null,
            ExceptionType type = ExceptionType.Default) =>

                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.FreeKick)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For PenaltyShootouts codes the fallback text is PenaltyShootouts.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.PenaltyShootouts error,
            [Localizable(true)] string message = null, ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.PenaltyShootouts)}.{error}")
                    .AddType(type);

        /// <summary>
        /// For CausableAction codes the fallback text is CausableAction.&lt;member&gt;.
        /// </summary>
        public static DomainException Exception(this ErrorCodes.CausableAction error,
            [Localizable(true)] string message = null, ExceptionType type = ExceptionType.Default) =>
                new DomainException((int)error, message ?? $"{nameof(ErrorCodes.CausableAction)}.{error}")
                    .AddType(type);
    }
}
