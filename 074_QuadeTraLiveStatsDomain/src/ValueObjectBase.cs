/*
 * Base for value objects; it adds nothing beyond its Equatable base.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Domain;

public abstract class ValueObjectBase : Equatable
{
    protected ValueObjectBase()
    {
    }
}
