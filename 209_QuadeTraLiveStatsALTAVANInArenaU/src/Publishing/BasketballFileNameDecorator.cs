/*
 * Passes the fixed prefix "bbgame" to FileNameDecoratorBase. All other naming behaviour comes from
 * that base class.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing
{
    public class BasketballFileNameDecorator : FileNameDecoratorBase
    {
        private const string DefaultFileNamePrefix = "bbgame";

        public BasketballFileNameDecorator()
            : base(DefaultFileNamePrefix)
        {
        }
    }
}
