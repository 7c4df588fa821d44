using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	/// <summary>
	/// Game status; "manualbox" is written only as yes.
	/// </summary>
	public class Status
	{
		[XmlAttribute(AttributeName = "complete")]
		public YesNo Complete { get; set; }
		[XmlAttribute(AttributeName = "period")]
		public int CurrentPeriod { get; set; }
		[XmlAttribute(AttributeName = "clock")]
		public string GameClock { get; set; }
		[XmlAttribute(AttributeName = "manualbox")]
		public YesNo ManualBox { get; set; }

		[XmlIgnore]
		public bool ManualBoxSpecified
		{
			get { return ManualBox == YesNo.Yes; }
		}

		/// <summary>
		/// The team identifier of the visiting or home team, if it is being forfeited
		/// </summary>
		[XmlAttribute(AttributeName = "forfeit")]
		public string ForfeitedBy { get; set; }

		/// <summary>
		/// Always written, including its default value.
		/// </summary>
		[XmlAttribute(AttributeName = "running")]
		public TrueFalse ClockRunning { get; set; }
	}
}
