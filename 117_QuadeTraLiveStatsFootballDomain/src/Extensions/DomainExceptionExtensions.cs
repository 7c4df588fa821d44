using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class DomainExceptionExtensions
    {
        /// <summary>
        /// The kind of a DomainException is fixed when it is built, so this returns a copy with the
        /// same code and message: Validation and BadRequest errors are validation errors, the rest
        /// stay unclassified. The type itself is kept in Data["ExceptionType"].
        /// </summary>
        public static DomainException AddType(this DomainException exception, ExceptionType type)
        {
            var kind = type is ExceptionType.Validation or ExceptionType.BadRequest
                ? ErrorKind.Validation
                : exception.ErrorKind;
            var typed = new DomainException(exception.Code, exception.Message, kind);
            typed.Data["ExceptionType"] = type;
            return typed;
        }
    }
}
