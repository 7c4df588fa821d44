/*
 * Collects a type, then its whole base-class chain, then its interfaces, each type once. Each base
 * in the recursion brings its own interfaces along, so the result also holds inherited interfaces.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuadeTra.LiveStats.Core
{
    public static class TypeExtensions
    {
        public static List<Type> FindSuperTypes(this Type typeToTest)
        {
            var result = new List<Type>
            {
                typeToTest
            };

            var typeInfo = typeToTest.GetTypeInfo();
            if (typeInfo == null)
                return result;

            var interfaces = typeInfo.ImplementedInterfaces;
            var baseType = typeInfo.BaseType;

            if (baseType != null)
            {
                result.AddRange(FindSuperTypes(baseType));
            }

            // Interfaces already added through a base type are skipped, so an inherited interface
            // appears once, at the position of the base that first listed it.
            foreach (var @interface in interfaces)
            {
                if (!result.Contains(@interface))
                    result.Add(@interface);
            }

            return result;
        }
    }
}
