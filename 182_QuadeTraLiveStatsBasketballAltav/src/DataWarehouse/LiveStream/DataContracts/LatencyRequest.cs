/*
 * Defines the "latencyrequest" message, which carries a single numeric value under "number".
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	internal class LatencyRequest : MessageBase
	{
		public override string Type
		{
			get { return "latencyrequest"; }
			set { }
		}

		[DataMember(Name = "number")]
		public double Number { get; set; }
	}
}
