/*
 * Defines the "keepalive" message, which has no payload.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	internal class KeepAliveMessage : MessageBase
	{
		public override string Type { get { return "keepalive"; } set { } }
	}
}
