/*
 * Defines the "disconnect" message, which carries a stop reason and a description that starts
 * empty.
 */
using QuadeTra.LiveStats.Core.Runtime;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	internal class DisconnectMessage : MessageBase
	{
		public override string Type
		{
			get { return "disconnect"; }
			set { }
		}

		[DataMember(Name = "reason")]
		public LiveStreamStopReason Reason { get; set; }

		[DataMember]
		public string Description { get; set; }

		public DisconnectMessage()
		{
			Description = "";
		}

		/// <summary>
		/// Adds the stop reason to the base text so that logs show why the stream stopped.
		/// </summary>
		public override string ToString()
		{
			return $"{base.ToString()}, reason:{Reason}";
		}
	}
}
