/*
 * Carries one play-by-play action of the live stream and maps it to and from JSON through data
 * contract names, with custom converters for UTC times and true/false booleans. Besides the wire
 * fields, it holds internal state that is not serialized: both teams' shooting sides and a
 * substitution group id. The TeamNumber setter reads the shooting sides through UpdateShootingSide
 * to fill Side, so the sides must be set before the team number for Side to be right. The
 * qualifier helpers treat the list as a set, and Clone gives the copy its own qualifier list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.Extensions;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}, ActionId: {Id}")]
	public class ActionMessage : IdMessageBase, IIdentifiable<int>
	{
		/// <summary>
		/// The setter discards whatever is assigned, so the type name stays "action" even after
		/// deserialization.
		/// </summary>
		[DataMember(Name = "type")]
		public override string Type
		{
			get { return "action"; }
			set { }
		}

		/// <summary>
		/// Because EmitDefaultValue is false, actionNumber is left out of the output while Id is 0.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "actionNumber")]
		public int Id { get; set; }

		[DataMember(Name = "orderNumber")]
		public int OrderNumber { get; set; }

		[DataMember(IsRequired = true, Name = "clock")]
		public string Clock { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "shotClock")]
		public string ShotClock { get; set; }

		[DataMember(IsRequired = true, Name = "timeActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime TimeActualUtc { get; set; }

		[DataMember(IsRequired = true, Name = "period")]
		public int Period { get; set; }

		[DataMember(IsRequired = true, Name = "periodType")]
		public PeriodType PeriodType { get; set; }

		/// <summary>
		/// The property needs this backing field so that its setter can also recompute Side.
		/// </summary>
		private int teamNumber;
		[DataMember(Name = "teamNumber")]
		public int TeamNumber { 
			get { return teamNumber; }
			set 
			{ 
				teamNumber = value;
				// Side is recomputed on every assignment, including the ones made during
				// deserialization. The shooting sides are not data members, so at that point they
				// still hold their defaults.
				UpdateShootingSide();
			}
		}

		[DataMember(EmitDefaultValue = false, Name = "pno")]
		public int PlayerId { get; set; }

		[DataMember(IsRequired = true, Name = "actionType")]
		public ActionType ActionType { get; set; }

		[DataMember(Name = "subType", EmitDefaultValue = false)]
		public ActionSubtype SubType { get; set; }

		[DataMember(Name = "qualifiers", EmitDefaultValue = false)]
		public List<ActionQualifier> Qualifiers { get; set; }

		[DataMember(Name = "value", EmitDefaultValue = false)]
		public string Value { get; set; }

		[DataMember(IsRequired = true, Name = "score1")]
		public string Score1 { get; set; }

		[DataMember(IsRequired = true, Name = "score2")]
		public string Score2 { get; set; }

		[DataMember(Name = "previousAction", EmitDefaultValue = false)]
		public int PreviousAction { get; set; }

		[DataMember(Name = "success")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.TrueFalse)]
		public bool IsSuccessful { get; set; }

		[DataMember(EmitDefaultValue = true, Name = "officialId")]
		public int OfficialId { get; set; }

		[DataMember(Name = "area", EmitDefaultValue = false)]
		public ActionArea Area { get; set; }

		[DataMember(Name = "x", EmitDefaultValue = false)]
		public double X { get; set; }

		[DataMember(Name = "y", EmitDefaultValue = false)]
		public double Y { get; set; }

		[DataMember(Name = "side", EmitDefaultValue = false)]
		public Side Side { get; set; }

		[DataMember(Name = "edited", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? EditedUtc { get; set; }

		[DataMember(Name = "inserted", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? InsertedUtc { get; set; }

		[DataMember(Name = "deleted", EmitDefaultValue = false)]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? DeletedUtc { get; set; }

		/// <summary>
		/// IgnoreDataMember keeps this timestamp local, so it never appears in the JSON.
		/// </summary>
		[IgnoreDataMember]
		public DateTime CreatedAt { get; set; }

		[DataMember(Name = "sendDelay")]
		public float SendDelayIsSeconds { get; set; }

		[DataMember(Name = "system", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.TrueFalse)]
		public bool IsSystemEdit { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "underReview")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.TrueFalse)]
		public bool UnderReview { get; set; }

		/// <summary>
		/// This is true only when an inserted time is present, whether it was deserialized or
		/// assigned.
		/// </summary>
		internal bool WasInserted => InsertedUtc.HasValue;

		internal Guid SubstitutionGroupId { get; set; }

		internal Side Team1ShootingSide { get; set; }

		internal Side Team2ShootingSide { get; set; }

		/// <summary>
		/// This is derived from ActionType on each read, and IgnoreDataMember keeps it out of the
		/// JSON.
		/// </summary>
		[IgnoreDataMember]
		public bool IsAdministrativeAction => ActionType.IsAdministrativeActionType();

		/// <summary>
		/// Strings start empty rather than null, the actual time starts as the moment of
		/// construction, and Qualifiers starts as an empty list.
		/// </summary>
		public ActionMessage()
		{
			Clock = "";
			ShotClock = "";
			TimeActualUtc = DateTime.UtcNow;
			Value = "";
			Score1 = "";
			Score2 = "";
			Qualifiers = new List<ActionQualifier>();
		}

		public ActionMessage Clone()
		{
			// MemberwiseClone is shallow, so reference members would still be shared with the
			// original.
			var messageCopy = (ActionMessage)MemberwiseClone();
			// Replacing the list means that adding or removing qualifiers on the copy leaves the
			// original's list untouched. A null list stays null.
			messageCopy.Qualifiers = Qualifiers?.ToList();
			return messageCopy;
		}

		internal bool HasQualifier(ActionQualifier qualifier)
		{
			// A null list counts as having no qualifiers.
			return Qualifiers?.Contains(qualifier) ?? false;
		}

		internal void AddQualifier(ActionQualifier qualifier)
		{
			// A null list is created on first use. An existing list is checked first, so this
			// method never adds a qualifier twice.
			if (Qualifiers == null)
			{
				Qualifiers = new List<ActionQualifier>();
			}
			else if (Qualifiers.Contains(qualifier))
			{
				return;
			}

			Qualifiers.Add(qualifier);
		}

		internal bool RemoveQualifier(ActionQualifier qualifier)
		{
			// This returns false both when the list is null and when the qualifier is not in it.
			return Qualifiers?.Remove(qualifier) ?? false;
		}

		/// <summary>
		/// With set true the qualifier is added, without duplicates; with set false it is removed.
		/// </summary>
		internal void UpdateQualifier(ActionQualifier qualifier, bool set)
		{
			if (set)
			{
				AddQualifier(qualifier);
			}
			else
			{
				RemoveQualifier(qualifier);
			}
		}

		/// <summary>
		/// Copies all five timing fields from another message, including the shot clock.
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
		/// Unlike the other overload, this one leaves ShotClock untouched. The actual time goes
		/// through ToUniversalTime, and the game time is formatted by ToDwhGameTime.
		/// </summary>
		internal void SetGameTime(GameActionTimeInfoDto gameTime)
		{
			PeriodType = gameTime.Period.GetPeriodType();
			Period = gameTime.Period.Number;
			TimeActualUtc = gameTime.ActualTimeUtc.ToUniversalTime();
			Clock = gameTime.GameTime.ToDwhGameTime();
		}

		/// <summary>
		/// This only stores the two sides and does not refresh Side. Assign TeamNumber or call
		/// UpdateShootingSide afterwards for Side to reflect them.
		/// </summary>
		internal void SetShootingSides(Side team1Side, Side team2Side)
		{
			Team1ShootingSide = team1Side;
			Team2ShootingSide = team2Side;
		}

		internal void UpdateShootingSide()
		{
			// Team 0 leaves Side as it is.
			if (TeamNumber == 0) { return; }

			// Only team 1 takes Team1ShootingSide. Every other nonzero number, for example 2,
			// takes Team2ShootingSide.
			Side = TeamNumber == 1 ? Team1ShootingSide : Team2ShootingSide;
		}

		public override string ToString()
		{
			// Appends the action number and type to the base text, for example "..., #12,
			// <ActionType>".
			return string.Format("{0}, #{1}, {2}", base.ToString(), Id, ActionType);
		}
	}
}
