/*
 * Database record that holds one stored event with its fixture id, sequence number and times,
 * keyed by an integer document id.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;
using LiteDB;

namespace QuadeTra.LiveStats.EventStore.LiteDB
{
    /// <summary>
    /// Event Entry Database classes
    /// </summary>
    public class EventEntry
    {
        [BsonId]
        public int Id { get; set; }
        public string FixtureId { get; set; }
        public string AggregateId { get; set; }
        /// <summary>
        /// Position of the event in its fixture's stream, taken from the event itself.
        /// </summary>
        public int SequenceNo { get; set; }
        public Event Event { get; set; }
        public DateTime RaisedAt { get; set; }
        public DateTime InsertedAt { get; set; }
    }
}
