namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    /// <summary>
    /// The kicking-unit players a snap offers by default, carried from one snap to the next by
    /// DefaultPlayersService.GetDefaultSnapPlayers; null where no default is known.
    /// </summary>
    public class DefaultSnapPlayers
    {
        public long? FieldGoalKickerId { get; set; }

        public long? FieldGoalHolderId { get; set; }

        public long? FieldGoalSnapperId { get; set; }

        public long? PuntKickerId { get; set; }

        public long? PuntSnapperId { get; set; }

        public long? XptKickerId { get; set; }

        public long? XptHolderId { get; set; }

        public long? XptSnapperId { get; set; }
    }
}
