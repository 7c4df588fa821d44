namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class UnknownError : LiveStreamError
	{
		/// <summary>
		/// Wraps any failure that has no specific error kind.
		/// </summary>
		public UnknownError(string message) 
			: base(ErrorKind.Unknown, message)
		{
		}
	}
}
