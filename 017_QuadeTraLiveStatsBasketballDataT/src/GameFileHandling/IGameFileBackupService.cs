/*
 * Backs up the game file of one fixture, identified by its id.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IGameFileBackupService
    {
        void Backup(string fixtureId);
    }
}
