using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Describes participating teams, players, officials etc. (team setup)
	/// </summary>
	[DataContract]
	public class SetupTeamsMessage : IdMessageBase
	{
		/// <summary>
		/// Constant value, message type name. Always "teams"
		/// </summary>
		public override string Type
		{
			// Fixed type; the empty setter lets deserialization assign "type" without effect.
			get { return "teams"; }
			// ReSharper disable once ValueParameterNotUsed
			set { }
		}

		/// <summary>
		///  Array of team descriptions
		/// </summary>
		[DataMember(Name = "teams")]
		public IList<Team> Teams { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public SetupTeamsMessage()
		{
			// Starts with an empty list so callers can add teams without a null check.
			Teams = new List<Team>();
		}

		/// <summary>
		/// Creates a shallow copy 
		/// </summary>
		public SetupTeamsMessage Clone()
		{
			var message = (SetupTeamsMessage) MemberwiseClone();
			// Each team is cloned, so a null entry in Teams would throw here.
			message.Teams = Teams?.Select(t => t.Clone()).ToList();
			return message;
		}
	}
}
