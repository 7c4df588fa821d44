/*
 * Defines the "error" message, whose text starts empty. LiveStreamResponse treats any instance of
 * it as a failed response.
 */
using QuadeTra.LiveStats.Core.Runtime;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	internal class ErrorMessage : MessageBase
	{
		public override string Type
		{
			get { return "error"; }
			set { }
		}

		[DataMember(Name = "error")]
		public string Error { get; set; }

		public ErrorMessage()
		{
			Error = "";
		}
	}
}
