/*
 * Declares a four-byte native struct whose copy and release operations take raw pointers and pass
 * them unchanged to ATL.Module1.zo and ATL.Module1.aaf.
 */
namespace ATL {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Microsoft.VisualC;
    
    [StructLayout(LayoutKind.Sequential, Size=4)]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB()]
    [NativeCppClass()]
    internal unsafe struct NativeRef {
        
        [SpecialName()]
        public static void CopyFrom(NativeRef* p, NativeRef* s) {
            // The destination pointer goes first and the source second.
            ATL.Module1.zo(p, s);
        }
        
        [SpecialName()]
        public static void Release(NativeRef* p) {
            ATL.Module1.aaf(p);
        }
    }
}
