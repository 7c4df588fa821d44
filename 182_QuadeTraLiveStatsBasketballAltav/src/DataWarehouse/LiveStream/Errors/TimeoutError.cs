namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class TimeoutError : LiveStreamError
	{
		/// <summary>
		/// Uses a fixed message for stream disconnects caused by a timeout.
		/// </summary>
		public TimeoutError()
			: base(ErrorKind.Timeout, "Stats Engine disconnected due to timeout.")
		{
		}
	}
}
