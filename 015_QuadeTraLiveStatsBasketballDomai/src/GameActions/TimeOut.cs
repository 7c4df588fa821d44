/*
 * Represents a timeout with an optional calling team and the Blood Rule and Call Review
 * qualifiers. ValidateTimeout is static and checks subtype, team, qualifiers and fixture rules
 * together. The constructor itself only guards the game time and accepts a null team.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class TimeOut : GameAction, IGameActionTimeEdit
    {
        /// <summary>
        /// Left nullable: the constructor and SetTeam accept null, which ValidateTimeout requires
        /// for officials and commercial timeouts.
        /// </summary>
        private Team _team;
        private GameTime _gameTime;

        /// <summary>
        /// The timeout types a fixture allows when its rules name none: every timeout subtype.
        /// </summary>
        internal static readonly ActionSubtype[] DefaultAvailableTimeoutTypes = { ActionSubtype.Full, ActionSubtype.Short, ActionSubtype.Officials, ActionSubtype.Commercial };

        public override ActionType Type => ActionType.TimeOut;

        public override GameTime GameTime => _gameTime;

        public ActionSubtypeDto TimeoutType { get; set; }

        public override Team Team => _team;

        public bool IsBloodRule { get; set; }

        public bool IsCallReview { get; set; }

        public TimeOut(int id, GameTime gameTime, ActionSubtypeDto timeoutType, Team team) : base(id)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            TimeoutType = timeoutType;
            _gameTime = gameTime;
            _team = team;
        }

        /// <summary>
        /// Checks run in order. Full and Short need a team, Officials and Commercial must have
        /// none, and any other subtype is unsupported. The qualifier rule comes next, and finally
        /// the subtype must be in the fixture's allowed set. For example, a Short timeout with a
        /// team but absent from availableTimeoutTypes passes the first two checks and fails the
        /// last.
        /// </summary>
        public static void ValidateTimeout(ActionSubtypeDto timeoutType, Team team, bool isBloodRule, bool isCallReview, ReadOnlySet<ActionSubtypeDto> availableTimeoutTypes)
        {
            switch (timeoutType)
            {
                case ActionSubtypeDto.Full:
                case ActionSubtypeDto.Short:
                    if (team == null)
                    {
                        throw ErrorCode.TeamNotSpecifiedForTimeout.Exception(string.Format(Resources.TeamNotSpecifiedForTimeout, timeoutType));
                    }
                    break;
                case ActionSubtypeDto.Officials:
                case ActionSubtypeDto.Commercial:
                    if (team != null)
                    {
                        throw ErrorCode.TimeoutCannotBeCalledByTeam.Exception(string.Format(Resources.TimeoutCannotBeCalledByTeam, timeoutType));
                    }
                    break;
                default:
                    throw ErrorCode.SubtypeIsNotSupported.Exception(string.Format(Resources.SubtypeIsNotSupported, timeoutType, ActionType.TimeOut));
            }

            // An Officials timeout may carry either qualifier or both; any other type with either
            // one throws.
            if ((isBloodRule || isCallReview) && timeoutType != ActionSubtypeDto.Officials)
            {
                throw ErrorCode.QualifierIsNotSupported.Exception(Resources.QualifierIsNotSupported);
            }

            if (!availableTimeoutTypes.Contains(timeoutType))
            {
                throw ErrorCode.TimeoutTypeNotAllowedByRules.Exception(string.Format(Resources.TimeoutTypeNotAllowedByRules, timeoutType));
            }
        }

        public void SetTeam(Team team)
        {
            _team = team;
        }
        public void SetGameClockTime(TimeSpan? value)
        {
            _gameTime = _gameTime.SetGameClockTime(value);
        }
    }
}
