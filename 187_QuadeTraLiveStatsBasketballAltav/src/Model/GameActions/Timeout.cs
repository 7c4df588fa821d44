/*
 * Defines the four timeout kinds and a game action that records one team's timeout and renders it
 * as a localized label.
 */
using System;
using System.Xml.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum TimeoutType
    {
        Full,
        Short,
        Officials,
        Commercial
    }

    public sealed class Timeout : GameAction
    {
        public TimeoutType Type { get; internal set; }

        /// <summary>
        /// Only the id goes to the base constructor; Time and TeamId are not declared here and are
        /// assigned directly, along with the kind.
        /// </summary>
        public Timeout(int id, GameTime time, TeamIdDto teamId, TimeoutType type) : base(id)
        {
            Type = type;
            Time = time;
            TeamId = teamId;
        }

        /// <summary>
        /// Joins the timeout text and the kind text with a space; a kind not listed below leaves
        /// the kind text empty, so the result ends in that space.
        /// </summary>
        public override string GetDisplayString()
        {
            var typeString = string.Empty;

            if (Type == TimeoutType.Commercial)
            {
                typeString = Properties.Resources.TimeoutTypeCommercial;
            }
            else if (Type == TimeoutType.Full)
            {
                typeString = Properties.Resources.TimeoutTypeFull;
            }
            else if (Type == TimeoutType.Officials)
            {
                typeString = Properties.Resources.TimeoutTypeOfficials;
            }
            else if (Type == TimeoutType.Short)
            {
                typeString = Properties.Resources.TimeoutTypeShort;
            }

            return $"{Properties.Resources.Timeout} {typeString}";
        }
    }
}
