/*
 * Holds one warning shown against a logged action: a flag type plus a human-readable message. The
 * constructor is private, so instances come only from the static factories, and each factory pairs
 * a GameActionFlagDto value with a message template from Resources filled by string.Format.
 * Properties have private setters and are serialized under the fixed names "type" and "message",
 * so renaming them leaves the wire format unchanged. Where a factory takes several values, the
 * argument order must match the placeholders in its resource string.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging
{
    [DataContract]
    public sealed class FlagViewModel
    {
        /// <summary>
        /// The DataMember name, not the property name, is the serialized key.
        /// </summary>
        [DataMember(Name = "type")]
        public GameActionFlagDto Type { get; private set; }

        [DataMember(Name = "message")]
        public string Message { get; private set; }

        /// <summary>
        /// Private so a flag cannot be built with a type and message that do not belong together.
        /// </summary>
        private FlagViewModel() { }

        public static FlagViewModel User()
        {
            // The resource text is used as is, with no formatting arguments.
            return new FlagViewModel { Type = GameActionFlagDto.User, Message = Resources.Flagged_By_User };
        }

        public static FlagViewModel PlayerNotOnCourt(string shirtNumber, string fullName)
        {
            // Shirt number fills placeholder 0 and full name placeholder 1 of the resource
            // template.
            return new FlagViewModel { Type = GameActionFlagDto.PlayerNotOnCourt, Message = string.Format(Resources.Flagged_Player_Not_On_Court, shirtNumber, fullName) };
        }

        public static FlagViewModel MissingSubstitutionsSameTeam(string[] shirtNumbers, string teamName)
        {
            // The team name goes first and the shirt numbers are joined by a bare comma, so ["4",
            // "12"] gives "4,12"; the opponent variant below uses the same template and differs
            // only in Type.
            return new FlagViewModel { Type = GameActionFlagDto.MissingSubstitutionSameTeam, Message = string.Format(Resources.SubstitutionFlag_MissingSubstitutions, teamName, string.Join(",", shirtNumbers)) };
        }

        public static FlagViewModel MissingSubstitutionsOpponentTeam(string[] shirtNumbers, string teamName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.MissingSubstitutionOpponentTeam, Message = string.Format(Resources.SubstitutionFlag_MissingSubstitutions, teamName, string.Join(",", shirtNumbers)) };
        }

        /// <summary>
        /// Overload that takes the format string from the caller instead of Resources, while still
        /// producing the PlayerNotOnCourt type.
        /// </summary>
        public static FlagViewModel PlayerNotOnCourt(string message, string shirtNumber, string fullName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.PlayerNotOnCourt, Message = string.Format(message, shirtNumber, fullName) };
        }

        public static FlagViewModel PlayerNotParticipating(string shirtNumber, string fullName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.PlayerNotParticipating, Message = string.Format(Resources.Flagged_Player_Not_Participating, shirtNumber, fullName) };
        }

        public static FlagViewModel PlayerDoubleParticipation(string shirtNumber, string fullName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.PlayerDoubleParticipation, Message = string.Format(Resources.Flagged_Player_Double_Participation, shirtNumber, fullName) };
        }

        /// <summary>
        /// Accepts any number of players; with none, the joined text is an empty string and the
        /// template is still formatted.
        /// </summary>
        public static FlagViewModel PlayersDoubleParticipation(params PlayerViewModel[] players)
        {
            // Each player becomes "#<shirt> <name>" and entries are separated by ", ", so two
            // players give "#7 <name>, #12 <name>".
            var playersFullNames = string.Join(", ", players.Select(player => $"#{player.ShirtNumber} {player.FullName}"));
            return new FlagViewModel { Type = GameActionFlagDto.PlayerDoubleParticipation, Message = string.Format(Resources.Flagged_MultiplePlayers_Double_Participation, playersFullNames) };
        }

        public static FlagViewModel MissingRebound()
        {
            return new FlagViewModel { Type = GameActionFlagDto.MissingRebound, Message = Resources.Flagged_Missing_Rebound };
        }

        public static FlagViewModel InvalidFreeThrowTeam()
        {
            return new FlagViewModel { Type = GameActionFlagDto.InvalidFreeThrowTeam, Message = Resources.Flagged_Invalid_Free_Throw_Team };
        }

        public static FlagViewModel FreeThrowNotLinkedToFoul()
        {
            return new FlagViewModel { Type = GameActionFlagDto.FreeThrowNotLinkedToFoul, Message = Resources.Flagged_Free_Throw_Not_Linked_To_Foul };
        }

        public static FlagViewModel InvalidGameTimeForThrowInFoulType(int minuteFromWhenThrowInTypeIsAllowed)
        {
            // The minute is passed to the template as an int, so its formatting follows the
            // template's placeholder.
            return new FlagViewModel { Type = GameActionFlagDto.InvalidGameTimeForThrowInFoulType, Message = string.Format(Resources.Flagged_InvalidGameTimeForThrowInFoulType, minuteFromWhenThrowInTypeIsAllowed) };
        }

        public static FlagViewModel InvalidHeadCoachChallengeCount()
        {
            return new FlagViewModel { Type = GameActionFlagDto.InvalidHeadCoachChallengeCount, Message = Resources.Flagged_Invalid_Head_Coach_Challenge_Count };
        }

        public static FlagViewModel PlayerAlreadyOnCourt(string shirtNumber, string fullName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.PlayerAlreadyOnCourt, Message = string.Format(Resources.Flagged_Player_Already_On_Court, shirtNumber, fullName) };
        }

        public static FlagViewModel RegisteredAheadGameClock()
        {
            return new FlagViewModel { Type = GameActionFlagDto.RegisteredAheadGameClock, Message = Resources.Flagged_Registered_Ahead_Game_Clock };
        }

        public static FlagViewModel InvalidBallPossessionForGivenAction()
        {
            return new FlagViewModel { Type = GameActionFlagDto.InvalidBallPossessionForGivenAction, Message = Resources.Flagged_Invalid_Ball_Possession_For_Given_Action };
        }

        public static FlagViewModel EjectedPlayer(string shirtNumber, string fullName)
        {
            return new FlagViewModel { Type = GameActionFlagDto.EjectedPlayer, Message = string.Format(Resources.Flagged_Player_Ejected, shirtNumber, fullName) };
        }

        public static FlagViewModel AheadOfPreviousGameAction()
        {
            return new FlagViewModel { Type = GameActionFlagDto.AheadOfPreviousGameAction, Message = Resources.Flagged_Ahead_Of_Previous_Game_Action };
        }

        public static FlagViewModel GameClockZero()
        {
            return new FlagViewModel { Type = GameActionFlagDto.GameClockZero, Message = Resources.Flagged_Game_Clock_Zero };
        }

        public static FlagViewModel MissingAssist(FieldGoalSubtype? shotType)
        {
            // Only AlleyOop has a localized name; any other subtype, and null, falls to the fixed
            // English text "given shot type".
            var shotTypeLocalized = shotType switch
            {
                FieldGoalSubtype.AlleyOop => Resources.ShotTypeAlleyOop,
                _ => "given shot type"
            };
            return new FlagViewModel { Type = GameActionFlagDto.MissingAssist, Message = string.Format(Resources.ShotTypeRequiresAssist, shotTypeLocalized) };
        }

        /// <summary>
        /// The single-player template is chosen only when exactly one shirt number is given, so an
        /// empty array uses the multiple-player template; numbers joined by ", " fill placeholder 0
        /// and the team name placeholder 1, the reverse of the order used for missing
        /// substitutions.
        /// </summary>
        public static FlagViewModel SequentialSubstitutionRemoval(string teamName, string[] playerShirtNumbers)
            => new()
            {
                Type = GameActionFlagDto.SequentialSubstitutionRemoval,
                Message = string.Format(playerShirtNumbers.Length == 1
                    ? Resources.Flagged_Single_Sequential_Substitution_Removal
                    : Resources.Flagged_Multiple_Sequential_Substitution_Removal, string.Join(", ", playerShirtNumbers), teamName)
            };
    }
}
