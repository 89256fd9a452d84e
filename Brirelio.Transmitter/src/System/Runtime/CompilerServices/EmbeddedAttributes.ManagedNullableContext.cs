/*
 * Supplies the attribute types that the C# compiler uses to record nullable annotations and to
 * mark embedded types, declared inside this assembly itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, Inherited = false,
                    AllowMultiple = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Creates an instance of the <see cref="NullableAttribute"/>.
        /// </summary>
        public NullableAttribute(byte v)
        {
            // A single byte states one nullability for every type position of the annotated
            // element.
            NullableFlags = new byte[] { v };
        }

        /// <summary>
        /// Creates an instance of the <see cref="NullableAttribute"/>.
        /// </summary>
        public NullableAttribute(byte[] v)
        {
            // The array is stored as given, holding one byte per type position.
            NullableFlags = v;
        }
    }
}
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    { }
}
