/*
 * Enum helpers that mirror a court side and turn an error code into a DomainException.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using DataContracts;
	using Domain;

	internal static class EnumExtensions
	{
		public static Location Negate(this Location location)
		{
			if (location == Location.Undefined)
			{
				return Location.Undefined;
			}

			return location == Location.Left ? Location.Right : Location.Left;
		}

		public static void Throw(this ErrorCode error, string message = null)
		{
			throw Exception(error, message);
		}

		public static LiveStats.Domain.DomainException Exception(this ErrorCode error, string message = null)
		{
			// The error code's integer value becomes the exception code. A null or empty message
			// falls back to the enum member's name.
			return new LiveStats.Domain.DomainException((int)error, string.IsNullOrEmpty(message) ? error.ToString() : message);
		}
	}
}
