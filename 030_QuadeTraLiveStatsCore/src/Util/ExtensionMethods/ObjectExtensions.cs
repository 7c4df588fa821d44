using System;

namespace QuadeTra.LiveStats.Core.Util.ExtensionMethods
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Runs the action on the object and returns the same object, so a step can follow an
        /// object initializer within one expression.
        /// </summary>
        public static T Apply<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
