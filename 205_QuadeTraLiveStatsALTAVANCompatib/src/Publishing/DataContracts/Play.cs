/*
 * Maps one play element of the play-by-play. XmlSerializer's Specified convention decides which
 * attributes appear: a bool named after a member plus Specified controls whether that attribute is
 * written. The caller sets some of these flags, and the rest are computed from the play's own
 * values.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Play : IIdentifiableByHomeVisitor
	{
		/// <summary>
		/// Not written to XML; the enclosing period element carries its number attribute instead.
		/// </summary>
		[XmlIgnore]
		public int PeriodNumber { get; set; }

		[XmlAttribute(AttributeName = "vh")]
		public HomeVisitor TeamIndicator { get; set; }

		[XmlAttribute(AttributeName = "time")]
		public string GameClock { get; set; }

		/// <summary>
		/// The caller must set this to true for vh to be written; while it is false the attribute
		/// is left out.
		/// </summary>
		[XmlIgnore]
		public bool TeamIndicatorSpecified { get; set; }

		[XmlAttribute(AttributeName = "uni")]
		public string ShirtNumber { get; set; }

		[XmlAttribute(AttributeName = "team")]
		public string TeamId { get; set; }

		/// <summary>
		/// The player name.
		/// </summary>
		[XmlAttribute(AttributeName = "checkname")]
		public string CheckName { get; set; }

		[XmlAttribute(AttributeName = "action")]
		public Action Action { get; set; }

		[XmlAttribute(AttributeName = "type")]
		public ActionType ActionType { get; set; }

		[XmlIgnore]
		public bool ActionTypeSpecified { get; set; }

		[XmlAttribute(AttributeName = "paint")]
		public YesNo InPaint { get; set; }

		/// <summary>
		/// paint and fastb are written only when their value is Yes, so No never appears in the
		/// output.
		/// </summary>
		[XmlIgnore]
		public bool InPaintSpecified
		{
			get { return InPaint == YesNo.Yes; }
		}

		[XmlAttribute(AttributeName = "fastb")]
		public YesNo FastBreak { get; set; }

		[XmlIgnore]
		public bool FastBreakSpecified
		{
			get { return FastBreak == YesNo.Yes; }
		}

		[XmlAttribute(AttributeName = "vscore")]
		public int VisitorScore { get; set; }

		/// <summary>
		/// Scores are written only on plays whose Action is Good; for every other action both
		/// vscore and hscore are dropped, even when nonzero.
		/// </summary>
		[XmlIgnore]
		public bool VisitorScoreSpecified
		{
			get { return Action == Action.Good; }
		}

		[XmlAttribute(AttributeName = "hscore")]
		public int HomeScore { get; set; }

		[XmlIgnore]
		public bool HomeScoreSpecified
		{
			get { return Action == Action.Good; }
		}

		[XmlAttribute(AttributeName = "x")]
		public double X { get; set; }

		/// <summary>
		/// If it is possible to have a valid value 0, then specified must be set to true.
		/// </summary>
		[XmlIgnore]
		public bool XSpecified { get; set; }

		[XmlAttribute(AttributeName = "y")]
		public double Y { get; set; }

		/// <summary>
		/// If it is possible to have a valid value 0, then specified must be set to true.
		/// </summary>
		[XmlIgnore]
		public bool YSpecified { get; set; }

		[XmlAttribute(AttributeName = "side")]
		public Side Side { get; set; }
	}
}
