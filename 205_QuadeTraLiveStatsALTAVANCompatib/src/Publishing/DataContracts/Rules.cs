/*
 * Maps the game rules: period count and length, overtime length and foul limit.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Rules
	{
		[XmlAttribute(AttributeName = "prds")]
		public int Periods { get; set; }
		[XmlAttribute(AttributeName = "minutes")]
		public int PeriodMinutes { get; set; }
		[XmlAttribute(AttributeName = "minutesot")]
		public int OvertimeMinutes { get; set; }
		[XmlAttribute(AttributeName = "fouls")]
		public int Fouls { get; set; }
		/// <summary>
		/// qh is derived rather than stored: 2 periods gives Half and any other count gives
		/// Quarter. The empty setter drops any parsed value, and qh is written only when Periods is
		/// above zero.
		/// </summary>
		[XmlAttribute(AttributeName = "qh")]
		public Mode Mode
		{
			get { return this.Periods == 2 ? Mode.Half : Mode.Quarter; }
			set { }
		}

		[XmlIgnore]
		public bool ModeSpecified
		{
			get { return this.Periods > 0; }
		}
	}
}
