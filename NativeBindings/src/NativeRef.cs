/*
 * Defines a four-byte struct that is handled only through raw pointers, with Assign and Release
 * passing those pointers unchanged to Module1 helpers.
 */
namespace NativeBindings
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.VisualC;
    
    /// <summary>
    /// Size=4 fixes each instance at four bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(0x40)]
    internal struct NativeRef
    {
        [SpecialName]
        public static unsafe void Assign(NativeRef* p, NativeRef* t)
        {
            Module1.agf(p, t);
        }
        
        [SpecialName]
        public static unsafe void Release(NativeRef* p)
        {
            Module1.agp(p);
        }
    }
}
