/*
 * Base class for live stream errors, pairing an ErrorKind with optional message text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class LiveStreamError
	{
		public ErrorKind ErrorKind { get; }
		public string ErrorMessage { get; }
		
		/// <summary>
		/// The constructor is protected, so each kind is created through its own subclass. The
		/// message stays null when none is passed.
		/// </summary>
		protected LiveStreamError(ErrorKind errorKind, string message = null)
		{
			ErrorKind = errorKind;
			ErrorMessage = message;
		}
	}
}
