/*
 * Member-free internal sealed attribute, visible only within this assembly.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
