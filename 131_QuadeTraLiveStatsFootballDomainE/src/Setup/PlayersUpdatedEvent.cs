using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when players are updated.</summary>
    [DataContract]
    public class PlayersUpdatedEvent : GameSetupUpdatedEvent
    {
        /// <summary>
        /// Gets or sets the players in <see cref="Team"/> One.
        /// </summary>
        /// <value>The team one players.</value>
        [DataMember(Name = "teamOnePlayers")]
        public Player[] TeamOnePlayers { get; set; }

        /// <summary>
        /// Gets or sets the players in Team two.
        /// </summary>
        /// <value>The team two players.</value>
        [DataMember(Name = "teamTwoPlayers")]
        public Player[] TeamTwoPlayers { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayersUpdatedEvent"/> class.
        /// </summary>
        public PlayersUpdatedEvent()
        {
            //WCF needs this.
        }

        /// <summary>Initializes a new instance of the <see cref="PlayersUpdatedEvent"/> class.</summary> 
        /// <param name="fixtureId">The game ID.</param> 
        /// <param name="utcEventTime">The UTC event time.</param> 
        /// <param name="teamOnePlayers">The team one players.</param> 
        /// <param name="teamTwoPlayers">The team two players.</param> 
        /// <param name="isValidated">Indicates whether the update is a result of validation or not.</param>
        public PlayersUpdatedEvent(string fixtureId, DateTime utcEventTime, IEnumerable<Player> teamOnePlayers, IEnumerable<Player> teamTwoPlayers, bool isValidated) : base(fixtureId, utcEventTime, isValidated)
        {
            // Null input becomes an empty array, so TeamOnePlayers is never null after this
            // constructor, unlike in OfficialsUpdatedEvent. Non-null input is copied, so later
            // changes to the source sequence do not show up here.
            this.TeamOnePlayers = teamOnePlayers?.ToArray() ?? Array.Empty<Player>();
            // Same rule for team two: null gives an empty array, and any other sequence is copied
            // into a new array.
            this.TeamTwoPlayers = teamTwoPlayers?.ToArray() ?? Array.Empty<Player>();
        }
    }
}
