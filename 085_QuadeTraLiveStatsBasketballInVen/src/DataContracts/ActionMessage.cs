/*
 * Holds one play-by-play action sent to clients as an "action" message: team, player, timing,
 * outcome, qualifiers, court location, score and correction history. Callers fill it through the
 * Set helpers: SetGameTime copies or derives the period, clocks and match time, SetLocation copies
 * or translates the court position, and SetInserted, SetEdited and SetDeleted stamp corrections.
 * Shooting side is shared state. SetShootingSides stores each team's side, and the TeamNumber
 * setter then picks Side from those stored values, so the sides must be stored before TeamNumber
 * is assigned, or UpdateShootingSide must be called again afterwards. Add and remove operations
 * replace the Qualifiers array as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PeriodType))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(ActionSubType))]
    [KnownType(typeof(ActionQualifier))]
    [MessageType("action")]
    public class ActionMessage : MessageBase
    {
        /// <summary>
        /// Used only in-process; IgnoreDataMember keeps it, like MatchTime, out of the serialized
        /// message.
        /// </summary>
        [IgnoreDataMember]
        public int ActionDomainId { get; set; }

        [DataMember(Name = "actionNumber")]
        public int ActionNumber { get; set; }

        /// <summary>
        /// Backing field, so that every assignment to TeamNumber, including one made by a
        /// serializer, re-derives Side through UpdateShootingSide.
        /// </summary>
        private int? _teamNumber;

        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber
        {
            get => _teamNumber;
            set
            {
                _teamNumber = value;
                UpdateShootingSide();
            }
        }

        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }

        [IgnoreDataMember]
        public TimeSpan MatchTime { get; set; }

        [DataMember(Name = "clock")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan? Clock { get; set; }

        /// <summary>
        /// Members tagged Premium (TimeActual, X, Y, Area) are kept by the access-level contract
        /// resolver only when its access levels include Premium; other tiers get the message
        /// without them.
        /// </summary>
        [DataMember(Name = "timeActual")]
        [JsonConverter(typeof(DateTimeConverter))]
        [AccessLevel(AccessLevel.Premium)]
        public DateTime TimeActual { get; set; }

        [DataMember(Name = "period")]
        public int Period { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// The converter's Integer style writes the flag as a number instead of true or false.
        /// </summary>
        [DataMember(Name = "success")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool Success { get; set; }

        [DataMember(Name = "subType")]
        public ActionSubType SubType { get; set; }

        /// <summary>
        /// EmitDefaultValue=false drops only a null array; an empty array left by RemoveQualifier
        /// is still written.
        /// </summary>
        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }

        [DataMember(Name = "x", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public double? X { get; set; }

        [DataMember(Name = "y", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public double? Y { get; set; }

        [DataMember(Name = "area", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public ActionArea Area { get; set; }

        /// <summary>
        /// Side has no logic of its own; each TeamNumber assignment overwrites it.
        /// </summary>
        [DataMember(Name = "side")]
        public ActionSide Side { get; set; }

        [DataMember(Name = "score1")]
        public int Score1 { get; set; }

        [DataMember(Name = "score2")]
        public int Score2 { get; set; }

        /// <summary>
        /// The IsEdited, IsInserted and IsDeleted flags come only from whether the matching
        /// timestamp is set, so clearing a timestamp clears its flag.
        /// </summary>
        [IgnoreDataMember]
        public bool IsEdited => Edited.HasValue;

        [DataMember(Name = "edited", EmitDefaultValue = false)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? Edited { get; set; }

        [IgnoreDataMember]
        public bool IsInserted => Inserted.HasValue;

        [DataMember(Name = "inserted", EmitDefaultValue = false)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? Inserted { get; set; }

        [IgnoreDataMember]
        public bool IsDeleted => Deleted.HasValue;

        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? Deleted { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false on these ints, a value of 0 is not written at all.
        /// </summary>
        [DataMember(Name = "origMessageId", EmitDefaultValue = false)]
        public int OriginalMessageId { get; set; }
        
        [DataMember(Name = "messageId")]
        public int MessageId { get; set; }
        
        [DataMember(Name = "previousAction", EmitDefaultValue = false)]
        public int PreviousActionId { get; set; }

        [IgnoreDataMember]
        public bool IsAdministrativeAction => ActionType.IsAdministrativeActionType();
        
        /// <summary>
        /// These two sides keep their default value until SetShootingSides runs.
        /// </summary>
        [IgnoreDataMember]
        internal ActionSide Team1ShootingSide { get; set; }

        [IgnoreDataMember]
        internal ActionSide Team2ShootingSide { get; set; }

        public ActionMessage()
        {
            // Set these to zero to satisfy the JSON schema. They must be calculated at runtime.
            // The expected scenario is that these are overridden by the callers to this class.
            MatchTime = TimeSpan.Zero;
            Clock = TimeSpan.Zero;
        }

        /// <summary>
        /// MemberwiseClone shares the Qualifiers array, so a new array is made to stop element
        /// writes on one message showing in the other. All other members are copied as they are.
        /// </summary>
        public ActionMessage Clone()
        {
            var copy = (ActionMessage)MemberwiseClone();

            if (Qualifiers != null)
            {
                copy.Qualifiers = new ActionQualifier[Qualifiers.Length];
                Array.Copy(Qualifiers, copy.Qualifiers, Qualifiers.Length);
            }

            return copy;
        }

        /// <summary>
        /// With no qualifiers this does nothing. Otherwise only the first match is removed, and the
        /// array is rebuilt even when nothing matched.
        /// </summary>
        public void RemoveQualifier(ActionQualifier qualifier)
        {
            if (Qualifiers == null) return;

            var qualifiers = Qualifiers.ToList();
            qualifiers.Remove(qualifier);

            Qualifiers = qualifiers.ToArray();
        }

        /// <summary>
        /// Unspecified and duplicates are skipped, so qualifiers added here stay unique. For
        /// example, adding the same qualifier twice to a null array leaves one element.
        /// </summary>
        public void AddQualifier(ActionQualifier qualifier)
        {
            if (qualifier == ActionQualifier.Unspecified) return;

            if (Qualifiers == null)
            {
                Qualifiers = new[] { qualifier };
                return;
            }

            if (Qualifiers.Contains(qualifier)) return;

            var qualifiers = Qualifiers.ToList();
            qualifiers.Add(qualifier);
            Qualifiers = qualifiers.ToArray();
        }

        /// <summary>
        /// Sets or clears a qualifier from a flag; Unspecified is ignored both ways.
        /// </summary>
        public void UpdateQualifier(ActionQualifier qualifier, bool set)
        {
            if (qualifier == ActionQualifier.Unspecified) return;

            if (set)
            {
                AddQualifier(qualifier);
            }
            else
            {
                RemoveQualifier(qualifier);
            }
        }

        public void SetInserted(DateTime insertedActualTimeUtc)
        {
            Inserted = insertedActualTimeUtc;
        }

        /// <summary>
        /// Edit and delete also record the original message id; SetInserted does not.
        /// </summary>
        public void SetEdited(DateTime editedActualTimeUtc, int originalSequenceId)
        {
            Edited = editedActualTimeUtc;
            OriginalMessageId = originalSequenceId;
        }

        public void SetDeleted(DateTime deletedActualTimeUtc, int originalSequenceId)
        {
            Deleted = deletedActualTimeUtc;
            OriginalMessageId = originalSequenceId;
        }

        /// <summary>
        /// Copies all five time fields from another message, including null or zero clocks.
        /// </summary>
        public void SetGameTime(ActionMessage otherMessage)
        {
            PeriodType = otherMessage.PeriodType;
            Period = otherMessage.Period;
            TimeActual = otherMessage.TimeActual;
            MatchTime = otherMessage.MatchTime;
            Clock = otherMessage.Clock;
        }

        /// <summary>
        /// With no Period, the period type, number and match time keep their old values. MatchTime
        /// is also left alone when gameRules is null. TimeActual and Clock are always overwritten,
        /// and Clock becomes null if the DTO has no game time.
        /// </summary>
        public void SetGameTime(GameActionTimeInfoDto gameTime, GameRulesInfoDto gameRules)
        {
            if (gameTime.Period != null)
            {
                PeriodType = gameTime.Period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
                Period = gameTime.Period.Number;

                if (gameRules != null)
                {
                    var gameTimeForCalc = new GameTime(gameTime, gameRules);
                    MatchTime = gameTimeForCalc.MatchTime;
                }
            }
            
            TimeActual = gameTime.ActualTimeUtc;
            SetGameClockTime(gameTime.GameTime);
        }

        public void SetGameClockTime(TimeSpan? gameClock)
        {
            Clock = gameClock;
        }

        public void SetLocation(ActionMessage otherMessage)
        {
            X = otherMessage.X;
            Y = otherMessage.Y;
            Area = otherMessage.Area;
        }

        /// <summary>
        /// A null DTO leaves the location unchanged. Otherwise a missing X or Y clears the current
        /// value, and Area is mapped through Translate.
        /// </summary>
        public void SetLocation(CourtLocationInfoDto locationDto)
        {
            if (locationDto == null) return;

            X = locationDto.X is { } x ? x : null;
            Y = locationDto.Y is { } y ? y : null;
            Area = locationDto.Area.Translate();
        }

        /// <summary>
        /// Only stores the sides. Side stays as it was until TeamNumber is set or
        /// UpdateShootingSide is called.
        /// </summary>
        internal void SetShootingSides(ActionSide team1Side, ActionSide team2Side)
        {
            Team1ShootingSide = team1Side;
            Team2ShootingSide = team2Side;
        }

        internal void UpdateShootingSide()
        {
            // Team 1 takes Team1ShootingSide and team 2 takes Team2ShootingSide. A null or any
            // other team number gives Unspecified, for example an official's action with no team.
            var side = _teamNumber switch
            {
                1 => Team1ShootingSide,
                2 => Team2ShootingSide,
                _ => ActionSide.Unspecified,
            };

            Side = side;
        }
    }
}
