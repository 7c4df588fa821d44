/*
 * A serializable record of one game action on the live stream, whose DataMember names fix the wire
 * field names while Newtonsoft converters shape the UTC dates and booleans. ActionNumber is
 * computed from Id, OrderNumber and a process-wide flag rather than stored. Setting TeamNumber
 * recomputes Side from the two per-team shooting sides, so SetShootingSides has to run before
 * TeamNumber is assigned, or UpdateShootingSide must be called again afterwards. The qualifier
 * helpers treat a null qualifier as a no-op and keep the list free of repeats. Clone gives the
 * copy its own qualifier list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;

// ReSharper disable CheckNamespace

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}, ActionId: {Id}")]
public sealed class ActionMessage : IdMessageBase, IIdentifiable<int>
{
    /// <summary>
    /// Backing field, so that the TeamNumber setter can refresh Side each time it is assigned.
    /// </summary>
    private int _teamNumber;

    public override string Type => "action";

    /// <summary>
    /// Has no DataMember, so it is not written out under the data contract and reaches the output
    /// only through ActionNumber.
    /// </summary>
    public int Id { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "actionNumber")]
    public int ActionNumber => LiveStreamConfiguration.UseOrderNumberAsActionNumberForStatsEngine ? Id != 0 ? OrderNumber : 0 : Id;

    [DataMember(Name = "orderNumber")]
    public int OrderNumber { get; set; }

    [DataMember(IsRequired = true, Name = "timeActual")]
    [JsonConverter(typeof(UtcDateTimeConverter))]
    public required DateTime TimeActualUtc { get; set; }

    [DataMember(IsRequired = true, Name = "actionType")]
    public required ActionType ActionType { get; set; }

    [DataMember(IsRequired = true, Name = "period")]
    public int Period { get; set; }

    [DataMember(IsRequired = true, Name = "periodType")]
    public PeriodType PeriodType { get; set; }

    /// <summary>
    /// Not required on input and starts as an empty string; the DTO overload of SetGameTime can set
    /// it to null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "clock")]
    public string? Clock { get; set; } = string.Empty;

    [DataMember(EmitDefaultValue = false, Name = "shotClock")]
    public string? ShotClock { get; set; } = string.Empty;

    [DataMember(Name = "teamNumber")]
    public int TeamNumber
    {
        get => _teamNumber;
        set
        {
            _teamNumber = value;

            // Side is read from whichever shooting side is current at this moment, so shooting
            // sides set later do not reach Side until UpdateShootingSide runs again.
            UpdateShootingSide();
        }
    }

    [DataMember(EmitDefaultValue = false, Name = "pno")]
    public int PlayerId { get; set; }

    [DataMember(Name = "subType", EmitDefaultValue = false)]
    public ActionSubtype SubType { get; set; }

    [DataMember(Name = "previousAction", EmitDefaultValue = false)]
    public int PreviousActionId { get; set; }

    [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
    public List<ActionQualifier>? Qualifiers { get; set; } = [];

    [DataMember(Name = "success")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsSuccessful { get; set; }

    /// <summary>
    /// EmitDefaultValue is true, so 0 is still written when no official is attached.
    /// </summary>
    [DataMember(EmitDefaultValue = true, Name = "officialId")]
    public int OfficialId { get; set; }

    [DataMember(Name = "area", EmitDefaultValue = false)]
    public ActionArea Area { get; set; }

    [DataMember(Name = "x", EmitDefaultValue = false)]
    public double X { get; set; }

    [DataMember(Name = "y", EmitDefaultValue = false)]
    public double Y { get; set; }

    /// <summary>
    /// Always written, even at its default; it is normally overwritten through TeamNumber.
    /// </summary>
    [DataMember(Name = "side", EmitDefaultValue = true)]
    public Side Side { get; set; }

    [DataMember(Name = "value", EmitDefaultValue = false)]
    public string? Value { get; set; } = string.Empty;

    [DataMember(IsRequired = true, Name = "score1")]
    public string Score1 { get; set; } = string.Empty;

    [DataMember(IsRequired = true, Name = "score2")]
    public string Score2 { get; set; } = string.Empty;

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
    /// Excluded from serialization and used only in process.
    /// </summary>
    [IgnoreDataMember]
    public DateTime CreatedAt { get; set; }

    [DataMember(Name = "sendDelay")]
    public float SendDelayIsSeconds { get; set; }

    [DataMember(Name = "system", EmitDefaultValue = false)]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsSystemEdit { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "underReview")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool UnderReview { get; set; }

    /// <summary>
    /// True once an inserted timestamp is present, whatever its value.
    /// </summary>
    internal bool WasInserted => InsertedUtc.HasValue;

    internal Guid SubstitutionGroupId { get; set; }

    /// <summary>
    /// Not data members, so these are never serialized; they serve only as the source for Side.
    /// </summary>
    internal Side Team1ShootingSide { get; set; }
    internal Side Team2ShootingSide { get; set; }

    [IgnoreDataMember]
    public bool IsAdministrativeAction => ActionType.IsAdministrativeActionType();

    public ActionMessage Clone()
    {
        // MemberwiseClone copies every field, and the list reference is then replaced so that
        // adding to or removing from the clone's qualifiers leaves the original untouched.
        var clone = (ActionMessage) MemberwiseClone();
        clone.Qualifiers = Qualifiers?.ToList();

        return clone;
    }

    internal bool HasQualifier(ActionQualifier? qualifier)
    {
        // Returns false for a null qualifier, a null list or an absent entry.
        return qualifier != null && (Qualifiers?.Contains((ActionQualifier) qualifier) ?? false);
    }

    /// <summary>
    /// Add the qualifier to the action if it's not null and is not present
    /// </summary>
    internal void AddQualifier(ActionQualifier? qualifier)
    {
        if (qualifier == null)
        {
            return;
        }

        // Creates the list on first use, since the Qualifiers setter may have left it null.
        Qualifiers ??= [];

        if (Qualifiers.Contains((ActionQualifier) qualifier))
        {
            return;
        }

        Qualifiers.Add((ActionQualifier) qualifier);
    }

    internal bool RemoveQualifier(ActionQualifier? qualifier)
    {
        // List.Remove drops only the first matching entry and returns false when nothing was
        // removed or either input is null.
        return qualifier != null && (Qualifiers?.Remove((ActionQualifier) qualifier) ?? false);
    }

    /// <summary>
    /// Adds when set is true and removes otherwise, so a flag can be mirrored onto the qualifier
    /// list in one call.
    /// </summary>
    internal void UpdateQualifier(ActionQualifier? qualifier, bool set)
    {
        if (qualifier == null)
        {
            return;
        }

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
    /// Copies ShotClock along with the other game-time fields, while the DTO overload below leaves
    /// ShotClock as it was.
    /// </summary>
    internal void SetGameTime(ActionMessage otherMessage)
    {
        PeriodType = otherMessage.PeriodType;
        Period = otherMessage.Period;
        TimeActualUtc = otherMessage.TimeActualUtc;
        Clock = otherMessage.Clock;
        ShotClock = otherMessage.ShotClock;
    }

    internal void SetGameTime(GameActionTimeInfoDto gameTime)
    {
        // Period type and number both come from the DTO's period. The time is converted to UTC,
        // and Clock becomes null when the DTO has no game time.
        PeriodType = gameTime.Period.GetPeriodType();
        Period = gameTime.Period.Number;
        TimeActualUtc = gameTime.ActualTimeUtc.ToUniversalTime();
        Clock = gameTime.GameTime?.ToDwhGameTime();
    }

    internal void SetShootingSides(Side team1Side, Side team2Side)
    {
        Team1ShootingSide = team1Side;
        Team2ShootingSide = team2Side;
    }

    internal void UpdateShootingSide()
    {
        // Team 0 leaves Side unchanged; team 1 takes Team1ShootingSide and any other non-zero
        // number takes Team2ShootingSide.
        if (TeamNumber == 0)
        {
            return; // no-op
        }

        Side = TeamNumber == 1
            ? Team1ShootingSide
            : Team2ShootingSide;
    }

    public override string ToString()
    {
        return $"{base.ToString()}, #{Id}, {ActionType}";
    }
}
