using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using DomainPlayingPosition = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition;
using PlayingPosition = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model.PlayingPosition;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions
{
    /// <summary>
    /// Names, records and positions of the game setup in the ALTAVAN forms.
    /// </summary>
    public static class SetupExtensions
    {
        /// <summary>
        /// "Name Surname"; either part alone when the other is missing.
        /// </summary>
        public static string FullName(this Person person)
            => Join(person.Name, person.Surname, " ");

        /// <summary>
        /// "Surname, Name"; either part alone when the other is missing.
        /// </summary>
        public static string FullNameStartingSurnameWithSeparator(this Person person)
            => Join(person.Surname, person.Name, ", ");

        /// <summary>
        /// The upper-case "SURNAME,NAME" key by which ALTAVAN matches a person across records.
        /// </summary>
        public static string CheckName(this Person person)
            => $"{person.Surname},{person.Name}".ToUpperInvariant();

        /// <summary>
        /// Wins, losses and draws joined by hyphens, e.g. 12-5-3.
        /// </summary>
        public static string ToAltavanFormat(this TeamRecord record)
            => $"{record.Wins}-{record.Losses}-{record.Draws}";

        public static PlayingPosition ToAltavanPosition(this DomainPlayingPosition? position)
        {
            switch (position)
            {
                case null:
                    return PlayingPosition.None;
                case DomainPlayingPosition.GoalKeeper:
                    return PlayingPosition.Gk;
                case DomainPlayingPosition.Striker:
                case DomainPlayingPosition.LeftWinger:
                case DomainPlayingPosition.RightWinger:
                case DomainPlayingPosition.LeftForward:
                case DomainPlayingPosition.RightForward:
                case DomainPlayingPosition.Forward:
                    return PlayingPosition.Fwd;
                case DomainPlayingPosition.CenterAttackingMidfield:
                case DomainPlayingPosition.CenterDefensiveMidfield:
                case DomainPlayingPosition.LeftMidfield:
                case DomainPlayingPosition.RightMidfield:
                case DomainPlayingPosition.CenterMidfield:
                case DomainPlayingPosition.Midfielder:
                    return PlayingPosition.Mid;
                default:
                    return PlayingPosition.Def;
            }
        }

        private static string Join(string first, string second, string separator)
        {
            if (string.IsNullOrEmpty(first))
            {
                return second;
            }

            return string.IsNullOrEmpty(second) ? first : first + separator + second;
        }
    }
}
