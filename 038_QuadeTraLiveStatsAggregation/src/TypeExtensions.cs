/*
 * Collects a type, all its base classes up to the root and every interface it implements into one
 * set. For example, class Foo deriving from Bar and implementing IX yields Foo, Bar, object, IX
 * and Bar's interfaces.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuadeTra.LiveStats.Aggregation
{
    public static class TypeExtensions
    {
        public static IReadOnlySet<Type> FindSuperTypes(this Type typeToTest)
        {
            var superTypes = new HashSet<Type> { typeToTest };

            var typeInfo = typeToTest.GetTypeInfo();

            var baseType = typeInfo.BaseType;
            if (baseType != null)
            {
                superTypes.UnionWith(baseType.FindSuperTypes());
            }

            superTypes.UnionWith(typeInfo.ImplementedInterfaces);

            return superTypes;
        }
    }
}
