/*
 * Marker event for a confirmed setup; it adds no members to VolleyballEvent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class SetupConfirmedEvent : VolleyballEvent;
