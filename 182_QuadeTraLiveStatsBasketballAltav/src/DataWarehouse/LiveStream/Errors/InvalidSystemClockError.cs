/*
 * Error raised for a wrong system clock, with fixed text pointing to System Check.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class InvalidSystemClockError : LiveStreamError
	{
		public InvalidSystemClockError()
			: base(ErrorKind.InvalidSystemClock, "System clock is not correct. Run System Check to verify.")
		{
		}
	}
}
