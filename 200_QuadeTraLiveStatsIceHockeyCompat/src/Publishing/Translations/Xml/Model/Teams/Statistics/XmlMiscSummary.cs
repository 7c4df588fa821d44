/*
 * Holds plus/minus, faceoff and block counts, and two of its attributes are computed from the
 * stored counts at write time.
 */
using System;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlMiscSummary
    {
        [XmlAttribute(AttributeName = "plus")]
        public int Plus { get; set; }

        [XmlAttribute(AttributeName = "minus")]
        public int Minus { get; set; }

        /// <summary>
        /// Derived as Plus minus Minus, so 5 and 3 give 2, and 2 and 6 give -4. The throwing setter
        /// keeps the value output-only.
        /// </summary>
        [XmlAttribute(AttributeName = "plusminus")]
        public int PlusMinus
        {
            get => Plus - Minus;
            set => throw new System.InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "facewon")]
        public int FaceOffsWonCount { get; set; }

        [XmlAttribute(AttributeName = "facelost")]
        public int FaceOffLostCount { get; set; }

        /// <summary>
        /// An integer percentage that is truncated: 7 won and 5 lost gives 700 / 12 = 58. With no
        /// faceoffs at all it returns 0 rather than dividing by zero.
        /// </summary>
        [XmlAttribute(AttributeName = "facepct")]
        public int FaceOffWinPercentage
        {
            get => FaceOffsWonCount + FaceOffLostCount > 0 ? FaceOffsWonCount * 100 / (FaceOffsWonCount + FaceOffLostCount) : 0;
            set => throw new InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "blk")]
        public int BlocksCount { get; set; }
    }
}
