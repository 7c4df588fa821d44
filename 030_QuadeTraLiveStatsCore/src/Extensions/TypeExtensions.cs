/*
 * Collects a type together with all its base classes and implemented interfaces. The type itself
 * comes first, then the base-class chain found by recursion, then interfaces.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuadeTra.LiveStats.Core.Extensions
{
    public static class TypeExtensions
    {
        public static List<Type> FindSuperTypes(this Type typeToTest)
        {
            var allObject = new List<Type> { typeToTest };
            var typeInfo = typeToTest.GetTypeInfo();
            if (typeInfo != null)
            {
                var interfaces = typeInfo.ImplementedInterfaces;
                var baseType = typeInfo.BaseType;
                if (baseType != null)
                    allObject.AddRange(FindSuperTypes(baseType));
                foreach (var interfaceType in interfaces)
                {
                    // ImplementedInterfaces also lists inherited interfaces, which the base-type
                    // recursion may already have added. This check keeps each interface only once.
                    if (!allObject.Contains(interfaceType))
                        allObject.Add(interfaceType);
                }
            }
            return allObject;
        }
    }
}
