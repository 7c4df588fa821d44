/*
 * Places a team's starting players into the slots of a named formation and returns the filled
 * formation. The formation is looked up by name and converted into a fresh team formation whose
 * player locations start out free. Starters are then placed in two passes that share that
 * formation object. The first pass gives each player a free slot with exactly their position. The
 * second pass puts each player who was left over into the first free slot of the same broad group:
 * goalkeeper, defender, midfielder or attacker.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations;

public class FormationAssigner
{
    /// <summary>
    /// Starters with no position are skipped entirely and never get a slot. The exact-match pass
    /// must run for every player before any fallback. Otherwise a fallback player could take a slot
    /// another player fits exactly. Example: the slots are CenterBack and LeftBack, and the
    /// starters are LeftBack and then CenterMidfield. The LeftBack player takes the LeftBack slot.
    /// The CenterMidfield player is placed only if a free midfield slot exists.
    /// </summary>
    public TeamFormation AssignPlayers(string formationName, IEnumerable<Player> starters)
    {
        var formation = FormationProvider.GetFormation(formationName).ToTeamFormation();

        var playersNotAssignedByExactPosition = new List<Player>();

        foreach (var player in starters.Where(s => s.Position.HasValue))
        {
            if (!TryAssignPlayerToFormationByExactPosition(player, formation))
            {
                playersNotAssignedByExactPosition.Add(player);
            }
        }

        foreach (var player in playersNotAssignedByExactPosition)
        {
            AssignPlayerToFormation(player, formation);
        }

        return formation;
    }

    private bool TryAssignPlayerToFormationByExactPosition(Player player, TeamFormation formation)
    {
        // Only slots without a player are considered, and the first one in location order wins, so
        // a slot is never assigned twice.
        var matchingLocation = formation.PlayerLocations
            .Where(p=> !p.PlayerId.HasValue)
            .FirstOrDefault(l => player.Position == l.Position);

        if (matchingLocation != null)
        {
            matchingLocation.PlayerId = player.Id;
            return true;
        }

        return false;
    }

    private void AssignPlayerToFormation(Player player, TeamFormation formation)
    {
        // The default filter rejects every slot, so a position outside all four groups leaves the
        // player unassigned.
        var locationFilter = new Func<PlayerFormationLocation, bool>(_ => false);

        // The four groups share no position, so at most one of these assignments replaces the
        // filter.
        if (IsGoalKeeperPosition(player.Position))
            locationFilter = l => IsGoalKeeperPosition(l.Position);

        if (IsDefenderPosition(player.Position))
            locationFilter = l => IsDefenderPosition(l.Position);

        if (IsMidfielderPosition(player.Position))
            locationFilter = l => IsMidfielderPosition(l.Position);

        if (IsAttackerPosition(player.Position))
            locationFilter = l => IsAttackerPosition(l.Position);

        var availableLocation = formation.PlayerLocations
            .Where(p=> !p.PlayerId.HasValue)
            .FirstOrDefault(locationFilter);

        // When no free slot of the group is left, the player is dropped silently rather than
        // placed elsewhere.
        if (availableLocation == null)
            return;

        availableLocation.PlayerId = player.Id;
    }

    private bool IsGoalKeeperPosition(PlayingPosition? position) => position == PlayingPosition.GoalKeeper;
    
    /// <summary>
    /// The generic Defender value is included so a player tagged only with the group still falls
    /// back into any defensive slot.
    /// </summary>
    private bool IsDefenderPosition(PlayingPosition? position) => position.In
    (
        PlayingPosition.LeftWingBack, 
        PlayingPosition.LeftBack, 
        PlayingPosition.CenterBack, 
        PlayingPosition.RightBack, 
        PlayingPosition.RightWingBack,
        PlayingPosition.Defender
    );
    
    private bool IsMidfielderPosition(PlayingPosition? position) => position.In
    (
        PlayingPosition.CenterDefensiveMidfield, 
        PlayingPosition.LeftMidfield, 
        PlayingPosition.CenterMidfield, 
        PlayingPosition.RightMidfield,
        PlayingPosition.CenterAttackingMidfield,
        PlayingPosition.Midfielder
    );
    
    private bool IsAttackerPosition(PlayingPosition? position) => position.In
    (
        PlayingPosition.LeftWinger, 
        PlayingPosition.LeftForward, 
        PlayingPosition.Striker, 
        PlayingPosition.RightForward, 
        PlayingPosition.RightWinger,
        PlayingPosition.Forward
    );
}
