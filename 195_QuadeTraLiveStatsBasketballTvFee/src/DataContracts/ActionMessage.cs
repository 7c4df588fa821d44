/*
 * Holds one play-by-play action for the feed: team, player, clock and period, action type with
 * qualifiers, court location, side, running scores, and markers for edited, inserted or deleted
 * actions. Setting TeamNumber recomputes Side from two per-team shooting sides kept out of the
 * serialized output. SetShootingSides therefore has to run before TeamNumber is assigned, or Side
 * takes whatever those two properties hold at that moment. The SetGameTime and SetLocation
 * overloads either copy values from another ActionMessage or map them from incoming DTOs through
 * extension methods. Clone gives the copy its own qualifier array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.TvFeed.Extensions;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    /// <summary>
    /// The KnownType attributes register the types of the enum-like members with the data contract
    /// serializer.
    /// </summary>
    [MessageType("action")]
    [DataContract]
    [KnownType(typeof(PeriodType))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(ActionSubType))]
    [KnownType(typeof(ActionQualifier))]
    public class ActionMessage : MessageBase
    {
        /// <summary>
        /// These two sides are never serialized. UpdateShootingSide reads them to pick Side from
        /// the team number.
        /// </summary>
        [IgnoreDataMember]
        internal ActionSide Team1ShootingSide { get; set; }
        [IgnoreDataMember]
        internal ActionSide Team2ShootingSide { get; set; }


        /// <summary>
        /// A new message starts with empty strings rather than null for Clock and TimeActual, and a
        /// zero MatchTime.
        /// </summary>
        public ActionMessage()
        {
            MatchTime = TimeSpan.Zero;
            Clock = "";
            TimeActual = "";
        }

        [IgnoreDataMember]
        public int ActionDomainId { get; set; }

        [DataMember(Name = "actionNumber")]
        public int ActionNumber { get; set; }

        private int? teamNumber;
        /// <summary>
        /// Because EmitDefaultValue is false, a null team number is left out of the serialized
        /// message.
        /// </summary>
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber
        {
            get => teamNumber;
            // Every assignment, even of the same value, recomputes Side through
            // UpdateShootingSide.
            set {
                teamNumber = value;
                UpdateShootingSide();
            }
        }

        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public long? Pno { get; set; }

        [IgnoreDataMember]
        public TimeSpan MatchTime { get; set; }

        [DataMember(Name = "clock")]
        public string Clock { get; set; }

        [DataMember(Name = "timeActual")]
        public string TimeActual { get; set; }

        [DataMember(Name = "period")]
        public int Period { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        [DataMember(Name = "success")]
        public int Success { get; set; }

        [DataMember(Name = "subType")]
        public ActionSubType SubType { get; set; }

        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }

        [DataMember(Name = "x", EmitDefaultValue = false)]
        public double? X { get; set; }

        [DataMember(Name = "y", EmitDefaultValue = false)]
        public double? Y { get; set; }

        [DataMember(Name = "area", EmitDefaultValue = false)]
        public ActionArea Area { get; set; }

        [DataMember(Name = "side")]
        public ActionSide Side { get; set; }

        [DataMember(Name = "score1")]
        public int Score1 { get; set; }

        [DataMember(Name = "score2")]
        public int Score2 { get; set; }

        /// <summary>
        /// Only the presence of a non-empty Edited timestamp marks the action as edited. SetEdited
        /// writes that timestamp.
        /// </summary>
        [IgnoreDataMember]
        public bool IsEdited => !string.IsNullOrEmpty(Edited);

        [DataMember(Name = "edited", EmitDefaultValue = false)]
        public string Edited { get; set; }

        [IgnoreDataMember]
        public bool IsInserted => !string.IsNullOrEmpty(Inserted);

        [DataMember(Name = "inserted", EmitDefaultValue = false)]
        public string Inserted { get; set; }

        [IgnoreDataMember]
        public bool IsDeleted => !string.IsNullOrEmpty(Deleted);

        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        public string Deleted { get; set; }

        /// <summary>
        /// A zero value is left out of the output, so only edited or deleted actions normally carry
        /// it.
        /// </summary>
        [DataMember(Name = "origMessageId", EmitDefaultValue = false)]
        public int OriginalMessageId { get; set; }

        [DataMember(Name = "messageId")]
        public int MessageId { get; set; }

        [DataMember(Name = "previousActionId", EmitDefaultValue = false)]
        public int PreviousActionId { get; set; }

        [IgnoreDataMember]
        public bool IsAdministrativeAction => ActionType.IsAdministrativeActionType();


        /// <summary>
        /// MemberwiseClone is shallow, so Qualifiers gets its own array. Writing an element in one
        /// message's array then does not show in the other. Strings and other reference members are
        /// still shared.
        /// </summary>
        public ActionMessage Clone()
        {
            var am = (ActionMessage)MemberwiseClone();

            if (Qualifiers != null)
            {
                am.Qualifiers = new ActionQualifier[Qualifiers.Length];
                Array.Copy(Qualifiers, am.Qualifiers, Qualifiers.Length);
            }

            return am;
        }

        /// <summary>
        /// A null array means there is nothing to remove. List.Remove drops only the first match,
        /// and the array is rebuilt even when the qualifier is absent.
        /// </summary>
        public void RemoveQualifier(ActionQualifier qualifier)
        {
            if (Qualifiers == null)
                return;

            var qualifierList = Qualifiers.ToList();
            qualifierList.Remove(qualifier);
            Qualifiers = qualifierList.ToArray();
        }

        /// <summary>
        /// A null array becomes empty first, and a qualifier already present is ignored. So [A]
        /// plus A stays [A], and [A] plus B becomes [A, B].
        /// </summary>
        public void AddQualifier(ActionQualifier qualifier)
        {
            if (Qualifiers == null)
            {
                Qualifiers = new ActionQualifier[0];
            }

            if (Qualifiers.Contains(qualifier))
                return;

            var qualifierList = Qualifiers.ToList();
            qualifierList.Add(qualifier);
            Qualifiers = qualifierList.ToArray();
        }

        public void SetInserted(DateTime insertedActualTimeUtc)
        {
            Inserted = insertedActualTimeUtc.ToDataContractFormat();
        }

        /// <summary>
        /// The original message id is recorded next to the timestamp so the edit can be tied back
        /// to the message it replaces.
        /// </summary>
        public void SetEdited(DateTime editedActualTimeUtc, int originalSequenceId)
        {
            Edited = editedActualTimeUtc.ToDataContractFormat();
            OriginalMessageId = originalSequenceId;
        }

        public void SetDeleted(DateTime deletedActualTimeUtc, int originalSequenceId)
        {
            Deleted = deletedActualTimeUtc.ToDataContractFormat();
            OriginalMessageId = originalSequenceId;
        }

        // we need to update shooting side
        internal void UpdateShootingSide()
        {
            // Team 1 and team 2 take their own shooting side. Any other value, including null,
            // gives Unspecified.
            if (teamNumber == 1)
            {
                Side = Team1ShootingSide;
            }
            else if (teamNumber == 2)
            {
                Side = Team2ShootingSide;
            }
            else
            {
                Side = ActionSide.Unspecified;
            }
        }

        /// <summary>
        /// Copies only period and timing fields, not location or scores.
        /// </summary>
        public void SetGameTime(ActionMessage otherMessage)
        {
            PeriodType = otherMessage.PeriodType;
            Period = otherMessage.Period;
            TimeActual = otherMessage.TimeActual;
            MatchTime = otherMessage.MatchTime;
            Clock = otherMessage.Clock;
        }

        public void SetGameTime(GameActionTimeInfoDto gameTime, GameRulesInfoDto gameRules)
        {
            // its okay to send action time information without period information
            if (gameTime.Period != null)
            {
                // Period number and type are set only when the DTO carries a period. Otherwise
                // they keep their earlier values.
                PeriodType = gameTime.Period.IsOvertime.ToPeriodType();
                Period = gameTime.Period.Number;
                // might be missing game rules so dont provide match time in those cases
                if(gameRules!= null)
                {
                    // Without game rules MatchTime is not touched, so it keeps the zero from the
                    // constructor or any earlier value.
                    var gameTimeclamper = new GameTime (gameTime, gameRules);
                    MatchTime = gameTimeclamper.MatchTime;
                }
            }
            // Actual time and clock are written whether or not a period was supplied.
            TimeActual = gameTime.ActualTimeUtc.ToDataContractFormat();
            SetGameClockTime(gameTime.GameTime);
        }

        public void SetGameClockTime(TimeSpan? gameClock)
        {
            // A null game clock sets Clock to null, replacing the empty-string default.
            Clock = gameClock?.ToDataContractFormat();
        }


        /// <summary>
        /// Copies X, Y and Area as they are, including nulls.
        /// </summary>
        public void SetLocation(ActionMessage otherMessage)
        {
            X = otherMessage.X;
            Y = otherMessage.Y;
            Area = otherMessage.Area;
        }

        public void SetLocation(CourtLocationInfoDto locationDto)
        {
            // A null DTO leaves the existing location unchanged.
            if (locationDto == null)
                return;

            X = locationDto.X;
            Y = locationDto.Y;
            Area = locationDto.Area.ToActionArea();
        }

        /// <summary>
        /// Side is not recomputed here. It changes only on the next TeamNumber assignment or a
        /// direct UpdateShootingSide call.
        /// </summary>
        internal void SetShootingSides(ActionSide team1Side, ActionSide team2Side)
        {
            Team1ShootingSide = team1Side;
            Team2ShootingSide = team2Side;
        }
    }
}
