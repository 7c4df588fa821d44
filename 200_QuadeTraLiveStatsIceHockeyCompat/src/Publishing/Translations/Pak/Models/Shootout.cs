/*
 * Produces a shootout block that holds exactly one empty shot, with no input taken from the game.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class Shootout
    {
        public Shootout()
        {
            // The single empty shot makes NumberOfRecords 1. Its TeamAdvantage and Result stay 0,
            // and only the jersey gets the width-3 empty string.
            Shots = new[] { ShootoutShot.GetEmpty() };
        }
        public string Header => "SORESULT";
        public short NumberOfRecords => (short)Shots.Length;
        public ShootoutShot[] Shots { get; }
        public class ShootoutShot
        {
            private ShootoutShot()
            {
                ShooterJerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(3);
            }

            public short TeamAdvantage { get; }

            public string ShooterJerseyNumber { get; }

            public short Result { get; }

            public static ShootoutShot GetEmpty() => new();
        }
    }
}
