using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Extensions;
using Newtonsoft.Json;
using UtcDateTimeConverter = QuadeTra.LiveStats.DataWarehouse.Serialization.UtcDateTimeConverter;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Represents an action produced during the live match at the LiveStats end
	/// </summary>
	[DataContract]
	[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}, ActionId: {Id}")]
	public class ActionMessage : IdMessageBase, IIdentifiable<int>
	{
		#region _r private fields
		/// <summary>
		/// Backing field so that setting TeamNumber can also refresh Side.
		/// </summary>
		private int teamNumber;
		#endregion

		#region _r public properties
		/// <inheritdoc />
		[DataMember(Name = "type")]
		public override string Type
		{
			// The type is fixed; the empty setter lets deserialization assign "type" without
			// changing it.
			get => "action";
			// ReSharper disable once ValueParameterNotUsed
			set { }
		}

		/// <summary>
		/// Action number, unique for the action message in the game
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "actionNumber")]
		public int Id { get; set; }

		/// <summary>
		/// Sequential number of the action in the match
		/// </summary>
		[DataMember(Name = "orderNumber")]
		public int OrderNumber { get; set; }

		/// <summary>
		/// Game time when this action occured
		/// </summary>
		/// <remarks>Format MM:SS</remarks>
		[DataMember(IsRequired = true, Name = "clock")]
		public string Clock { get; set; }

		/// <summary>
		/// Shot clock value when this action occured
		/// </summary>
		/// <remarks>
		/// Format "SS.SS" or ".SS" of empty if not needed
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "shotClock")]
		public string ShotClock { get; set; }

		/// <summary>
		/// Actual time when this action occured.
		/// </summary>
		/// <remarks>
		/// <see href="http://en.wikipedia.org/wiki/ISO_8601">ISO 8601</see> format
		/// </remarks>
		[DataMember(IsRequired = true, Name = "timeActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime TimeActualUtc { get; set; }

		/// <summary>
		/// Number of the period
		/// </summary>
		[DataMember(IsRequired = true, Name = "period")]
		public int Period { get; set; }

		/// <summary>
		/// Type of the period
		/// </summary>
		[DataMember(IsRequired = true, Name = "periodType")]
		public PeriodType PeriodType { get; set; }

		/// <summary>
		/// The number of the team this action
		/// </summary>
		/// <remarks>
		/// 0 if null (no team),	<br/>
		/// 1 is home team		    <br/>
		/// 2 is away team		 
		/// </remarks>
		[DataMember(Name = "teamNumber")]
		public int TeamNumber
		{
			// 0 means no team, 1 the home team, 2 the away team.
			get => teamNumber;
			set
			{
				// The field is stored before UpdateShootingSide runs, because that method reads
				// TeamNumber.
				teamNumber = value;
				UpdateShootingSide();
			}
		}

		/// <summary>
		/// Player identifier of the player involved. 
		/// </summary>
		/// <remarks>
		/// 0 if null, but at least one of TeamNumber or PlayerId must be present	
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "pno")]
		public int PlayerId { get; set; }

		/// <summary>
		/// Action type as defined in Actions List, e.g. MADEFG, SUB, TIMEOUT or TIPOFF
		/// </summary>
		[DataMember(IsRequired = true, Name = "actionType")]
		public ActionType ActionType { get; set; }

		/// <summary>
		/// SubType id for selected  <see cref="ActionType"/>
		/// </summary>
		/// <remarks>
		/// Mandatory for specific types of actions (for actions with more sub-types - e.g. MADEFG, MISSEDFG, TEAM etc.)
		/// For others can be null or omitted
		/// </remarks>
		[DataMember(Name = "subType", EmitDefaultValue = false)]
		// ReSharper disable once RedundantNameQualifier
		public DataWarehouse.LiveStream.DataContracts.ActionSubtype SubType { get; set; }

		/// <summary>
		/// Array of <see cref="ActionQualifier"/>
		/// </summary>
		[DataMember(Name = "qualifiers", EmitDefaultValue = false)]
		public List<ActionQualifier> Qualifiers { get; set; }

		/// <summary>
		/// Parameter for the action (e.g. TIMEOUT time)
		/// </summary>
		/// <remarks>
		/// Action type and sub-types specify value with specific meaning and from/to ranges
		/// </remarks>
		[DataMember(Name = "value", EmitDefaultValue = false)]
		public string Value { get; set; }

		/// <summary>
		/// Score of team 1
		/// </summary>
		[DataMember(IsRequired = true, Name = "score1")]
		public string Score1 { get; set; }

		/// <summary>
		/// Score of team 2
		/// </summary>
		[DataMember(IsRequired = true, Name = "score2")]
		public string Score2 { get; set; }

		/// <summary>
		/// Number of "action" message preceding this one on the same court
		/// </summary>
		[DataMember(Name = "previousAction", EmitDefaultValue = false)]
		public int PreviousAction { get; set; }

		/// <summary>
		/// Indicates whether this action was successful
		/// </summary>
		[DataMember(Name = "success")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsSuccessful { get; set; }

		/// <summary>
		/// Identifier of the official involved
		/// </summary>
		[DataMember(EmitDefaultValue = true, Name = "officialId")]
		public int OfficialId { get; set; }

		/// <summary>
		/// Court area ID
		/// </summary>
		/// <remarks>
		/// Exact meaning for the field is defined during the initial integratation
		/// </remarks>
		[DataMember(Name = "area", EmitDefaultValue = false)]
		public ActionArea Area { get; set; }

		/// <summary>
		/// X coordinates of the shot
		/// </summary>
		/// <remarks>
		/// Value -1-1 where 0,0 means court center
		/// </remarks>
		[DataMember(Name = "x", EmitDefaultValue = false)]
		public double X { get; set; }

		/// <summary>
		/// Y coordinates of the shot
		/// </summary>
		/// <remarks>
		/// Value -1-1 where 0,0 means court center
		/// </remarks>
		[DataMember(Name = "y", EmitDefaultValue = false)]
		public double Y { get; set; }

		/// <summary>
		/// Court side to which the actions takes place
		/// </summary>
		/// <remarks>
		/// Value representing left/right for 2 that must be negotiated on interfaces integration, e.g. L/R
		/// </remarks>
		[DataMember(Name = "side", EmitDefaultValue = false)]
		public Side Side { get; set; }

		/// <summary>
		/// Time when this DWH message was edited by the user
		/// </summary>
		[DataMember(Name = "edited", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? EditedUtc { get; set; }

		/// <summary>
		/// Time when this DWH message was inserted into the game, null of this message was not instered
		/// </summary>
		[DataMember(Name = "inserted", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? InsertedUtc { get; set; }

		/// <summary>
		/// Time when this DWH message was deleted from the game, null of this message was not deleted
		/// </summary>
		[DataMember(Name = "deleted", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? DeletedUtc { get; set; }

		/// <summary>
		/// Time when the action was created at the source and not related to the time when this message was sent
		/// </summary>
		/// <remarks>
		/// This is not a JSON field so not serialiable
		/// </remarks>
		[IgnoreDataMember]
		public DateTime CreatedAt { get; set; }

		/// <summary>
		/// Time (in seconds with millisecond precision) from the time this message was sent to the time it was 
		/// last edited (== <see cref="CreatedAt"/> if not edited).
		/// </summary>
		/// <remarks>
		/// The value maybe EMPTY (in JSON field not sent and thus null) if the message was not edited at the server.
		/// </remarks>
		[DataMember(Name = "sendDelay")]
		public float SendDelayIsSeconds { get; set; }

		/// <summary>
		/// Indicates whether this is a system edit (data change triggered at xAct due to automatic processes automatically detecting an error,
		/// instead of by the data entry operator) or an operator edit
		/// </summary>
		/// <remarks>
		/// true - if a system edit
		/// </remarks>
		[DataMember(Name = "system", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsSystemEdit { get; set; }

		/// <summary>
		/// Indicates whether this action is marked as under review
		/// </summary>
		/// <remarks>
		/// true - if under review
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "underReview")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool UnderReview { get; set; }

		/// <summary>
		/// An action counts as inserted exactly when it carries an insertion time.
		/// </summary>
		internal bool WasInserted => InsertedUtc.HasValue;

		// Insterted during a substitution
		//
		internal Guid SubstitutionGroupId { get; set; }

		/// <summary>
		/// Set by SetShootingSides; TeamNumber applies these sides to Side, so they must be set
		/// before TeamNumber to take effect.
		/// </summary>
		internal Side Team1ShootingSide { get; set; }

		internal Side Team2ShootingSide { get; set; }

		/// <summary>
		/// Indicates if this message represents an administrative action
		/// </summary>
		[IgnoreDataMember]
		public bool IsAdministrativeAction => ActionType.IsAdministrativeActionType();

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ActionMessage()
		{
			// Strings start empty rather than null so required fields such as clock and scores are
			// never written as null.
			Clock = "";
			ShotClock = "";
			// Defaults to the construction time; callers that know the real event time overwrite
			// it through SetGameTime.
			TimeActualUtc = DateTime.UtcNow;
			Value = "";
			Score1 = "";
			Score2 = "";
			Qualifiers = new List<ActionQualifier>();
		}

		/// <summary>
		/// Creates a shallow clone of the current <see cref="ActionMessage"/> instance
		/// </summary>
		/// <returns></returns>
		public ActionMessage Clone()
		{
			// MemberwiseClone shares every reference, so only Qualifiers is given its own list,
			// and a later Add or Remove on the clone leaves the source untouched.
			var message = (ActionMessage) MemberwiseClone();
			// Can't copy a read-only array into a new array, so this will only share the data items, no the lists parent collections
			message.Qualifiers = Qualifiers?.ToList();

			return message;
		}
		/// <summary>
		/// Checks if this action has the given qualifier
		/// </summary>
		/// <param name="qualifier"><see cref="ActionQualifier"/> to check for</param>
		/// <returns>True if this action has the qualifier</returns>
		internal bool HasQualifier(ActionQualifier qualifier)
		{
			// A null list counts as having no qualifiers.
			return Qualifiers?.Contains(qualifier) ?? false;
		}

		/// <summary>
		/// Adds the qualifier once only; a null list is created on first use, and a repeat add does
		/// nothing.
		/// </summary>
		internal void AddQualifier(ActionQualifier qualifier)
		{
			if (Qualifiers == null)
				Qualifiers = new List<ActionQualifier>();
			else if (Qualifiers.Contains(qualifier))
				return;

			Qualifiers.Add(qualifier);
		}

		internal bool RemoveQualifier(ActionQualifier qualifier)
		{
			// Returns false when the list is null or the qualifier is absent.
			return Qualifiers?.Remove(qualifier) ?? false;
		}

		/// <summary>
		/// Makes the qualifier's presence match the flag; calling it twice with the same flag
		/// changes nothing.
		/// </summary>
		internal void UpdateQualifier(ActionQualifier qualifier, bool set)
		{
			if (set)
				AddQualifier(qualifier);
			else
				RemoveQualifier(qualifier);
		}

		/// <summary>
		/// Copies period, wall-clock time, game clock and shot clock from another action so both
		/// share one moment of play.
		/// </summary>
		internal void SetGameTime(ActionMessage otherMessage)
		{
			PeriodType = otherMessage.PeriodType;
			Period = otherMessage.Period;
			TimeActualUtc = otherMessage.TimeActualUtc;
			Clock = otherMessage.Clock;
			ShotClock = otherMessage.ShotClock;
		}

		/// <summary>
		/// The shot clock is left unchanged here, unlike the overload above. The actual time is
		/// converted to UTC before it is stored.
		/// </summary>
		internal void SetGameTime(GameActionTimeInfoDto gameTime)
		{
			var gameClock = gameTime.GameTime;
			PeriodType = gameTime.Period.GetPeriodType();
			Period = gameTime.Period.Number;
			TimeActualUtc = gameTime.ActualTimeUtc.ToUniversalTime();
			Clock = gameClock.ToDwhGameTime();
		}

		/// <summary>
		/// Stores the sides only; Side itself changes on the next TeamNumber assignment or
		/// UpdateShootingSide call.
		/// </summary>
		internal void SetShootingSides(Side team1Side, Side team2Side)
		{
			Team1ShootingSide = team1Side;
			Team2ShootingSide = team2Side;
		}

		/// <summary>
		/// Team 0 keeps whatever Side already holds. Any nonzero number other than 1 takes team 2's
		/// side.
		/// </summary>
		internal void UpdateShootingSide()
		{
			if (TeamNumber == 0)
				return;

			Side = TeamNumber == 1 ? Team1ShootingSide : Team2ShootingSide;
		}

		/// <summary>
		/// Provides a string representation of the action
		/// </summary>
		/// <returns>A string representation</returns>
		public override string ToString()
		{
			// Appends the action number and type to the base text, e.g. ", #12, MADEFG".
			return $"{base.ToString()}, #{Id}, {ActionType}";
		}
	}
}
