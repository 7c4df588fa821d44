/*
 * Maps a player element of a team box score and derives sort and display values from the shirt
 * number. Setting Number, IsStarter or WasSubbedIn calls RefreshPlayed, so gp follows the latest
 * of those inputs, and a direct assignment to Played is overwritten by the next such set.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Player
	{
		private string number;
		private ZeroOne isStarter;
		private bool wasSubbedIn;

		[XmlIgnore]
		public int Pno { get; set; }

		[XmlAttribute(AttributeName = "uni")]
		public string Number
		{
			get { return number; }
			set	
			{ 
				number = value;
				// A null or blank number sorts last, at int.MaxValue, and displays as ZZ.
				if (string.IsNullOrWhiteSpace(value))
				{
					SortableNumber = int.MaxValue;
					// do not use '00', which is reserved for teams
					ScoreboardShirtNumber = "ZZ";
				}
				else if (value == "0")
				{
					// special processing is required for the player shirt number '0'
					SortableNumber = -1;
					ScoreboardShirtNumber = "0 ";
				}
				else
				{
					int intNumber;
					// Text that does not parse as a number, such as TM, also sorts last; 7 sorts
					// as 7.
					SortableNumber = int.TryParse(value, out intNumber) ? intNumber : int.MaxValue;
					// Pads to two digits: 7 becomes 07, while 12 and 123 stay as they are.
					ScoreboardShirtNumber = value.PadLeft(2, '0');
				}

				RefreshPlayed();
			}
		}

		[XmlIgnore]
		public int SortableNumber { get; private set; }

		[XmlIgnore]
		public string ScoreboardShirtNumber { get; private set; }

		/// <summary>
		/// The 6 character altavan player code
		/// </summary>
		[XmlAttribute(AttributeName = "code")]
		public string PlayerCode { get; set; }

		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// The checkname is in the form firstname+space+surname
		/// </summary>
		[XmlAttribute(AttributeName = "checkname")]
		public string CheckName { get; set; }

		[XmlAttribute(AttributeName = "class")]
		public PlayerClass PlayerClass { get; set; }

		[XmlAttribute(AttributeName = "gp")]
		public ZeroOne Played { get; set; }
		
		/// <summary>
		/// Played is One for the TM number or for a player who was subbed in, and otherwise copies
		/// the starter flag; for example, a non-starter who was not subbed in gets Zero.
		/// </summary>
		private void RefreshPlayed()
		{
			Played = (number == "TM" || wasSubbedIn) ? ZeroOne.One : isStarter;
		}

		[XmlAttribute(AttributeName = "gs")]
		public ZeroOne IsStarter
		{
			get { return isStarter; }
			set
			{
				isStarter = value;
				RefreshPlayed();
			}
		}

		[XmlAttribute(AttributeName = "pos")]
		public string Position { get; set; }

		[XmlAttribute(AttributeName = "oncourt")]
		public YesNo PlayerOnCourt { get; set; }

		[XmlElement(ElementName = "stats")]
		public Statistics Statistics { get; set; }

		[XmlElement(ElementName = "statsbyprd")]
		public StatsByPeriod[] StatsByPeriod { get; set; }

		/// <summary>
		/// statsbyprd elements are written only for players whose Played is One.
		/// </summary>
		[XmlIgnore]
		public bool StatsByPeriodSpecified
		{
			get
			{
				return Played == ZeroOne.One;
			}
		}

		[XmlIgnore]
		public bool WasSubbedIn
		{
			get
			{
				return wasSubbedIn;
			}
			set
			{
				wasSubbedIn = value;
				RefreshPlayed();
			}
		}
	}
}
