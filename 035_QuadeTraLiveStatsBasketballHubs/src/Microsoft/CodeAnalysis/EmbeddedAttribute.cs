/*
 * Internal sealed marker attribute in Microsoft.CodeAnalysis with no members.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {

    }
}
