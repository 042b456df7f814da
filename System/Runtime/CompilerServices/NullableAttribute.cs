/*
 * Declares two attribute classes that record nullability as raw bytes. NullableAttribute keeps an
 * array of flags, and NullableContextAttribute keeps a single flag. Neither class reads or checks
 * its values.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
                            AttributeTargets.Class |
                            AttributeTargets.Event |
                            AttributeTargets.Field |
                            AttributeTargets.GenericParameter |
                            AttributeTargets.Parameter |
                            AttributeTargets.Property |
                            AttributeTargets.ReturnValue,
                            AllowMultiple = false,
                            Inherited = false)]
    sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;
        /// <summary>
        /// Wraps the single byte in a one-element array, so NullableFlags is an array whichever
        /// constructor is used.
        /// </summary>
        public NullableAttribute(byte b)
        {
            NullableFlags = new byte[] { b };
        }
        /// <summary>
        /// Stores the caller's array reference as given, so later changes to that array show
        /// through NullableFlags.
        /// </summary>
        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    sealed partial class NullableContextAttribute : System.Attribute
    {
        public readonly byte Flag;
        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }
}
