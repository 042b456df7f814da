/*
 * Declares an empty sealed attribute class with no members to act as a marker.
 */
namespace Microsoft.CodeAnalysis
{
    sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
