using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Describes officials and match staff
	/// </summary>
	[DataContract]
	public class SetupOfficialsMessage : IdMessageBase
	{
		/// <summary>
		/// Commissioner, optional
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "commissioner")]
		public PersonInfo Commissioner { get; set; }
		/// <summary>
		/// Referee 1, optional
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "referee1")]
		public PersonInfo Referee1 { get; set; }
		/// <summary>
		/// Referee 2, optional
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "referee2")]
		public PersonInfo Referee2 { get; set; }
		/// <summary>
		/// Referee 3, optional
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "referee3")]
		public PersonInfo Referee3 { get; set; }
		/// <summary>
		/// List of statisticians
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "statisticians")]
		public IList<Statistician> Statisticians { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public SetupOfficialsMessage()
		{
			// Every slot starts non-null so callers can fill fields directly;
			// CleanRefereesAndComissioner later clears them to null.
			Statisticians = new List<Statistician>();
			Referee1 = new PersonInfo();
			Referee2 = new PersonInfo();
			Referee3 = new PersonInfo();
			Commissioner = new PersonInfo();
		}

		/// <summary>
		/// Constant value, message type name. Always "officials"
		/// </summary>
		public override string Type
		{
			get { return "officials"; }
			// ReSharper disable once ValueParameterNotUsed
			set { }
		}

		/// <summary>
		/// Creates a shallow copy
		/// </summary>
		public SetupOfficialsMessage Clone()
		{
			// Each person and statistician is cloned so edits to the copy stay out of the source;
			// null entries in the list stay null.
			var message = (SetupOfficialsMessage)base.MemberwiseClone();
			message.Referee1 = Referee1?.Clone();
			message.Referee2 = Referee2?.Clone();
			message.Referee3 = Referee3?.Clone();
			message.Commissioner = Commissioner?.Clone();
			// The copied list is a new List, whatever IList type the source used.
			message.Statisticians = Statisticians?.Select(s => s?.Clone()).ToList();

			return message;
		}

		/// <summary>
		/// Nulls rather than empties these four slots; they are marked EmitDefaultValue = false, so
		/// they are then left out of the serialized message entirely.
		/// </summary>
		internal void CleanRefereesAndComissioner()
		{
			Commissioner = null;
			Referee1 = null;
			Referee2 = null;
			Referee3 = null;
		}
	}
}
