/*
 * Volleyball file naming: passes the "vbgame" prefix to FileNameDecoratorBase and adds no
 * behaviour of its own.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing
{
    public class VolleyballFileNameDecorator : FileNameDecoratorBase
    {
        private const string DefaultFileNamePrefix = "vbgame";

        public VolleyballFileNameDecorator() : base (DefaultFileNamePrefix)
        {
        }
    }
}
