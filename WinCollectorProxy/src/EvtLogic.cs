using System;
using System.Runtime.InteropServices;

/// <summary>
/// EvtLogic.dll, the product's logic module (native module missing): the collector frees
/// the alert text that EvtExtractor.GetScannedEvents hands out with its LMLocalLogicFree.
/// </summary>
public static class EvtLogic
{
	public static void LMLocalLogicFree(IntPtr p_pPointer)
	{
		if (p_pPointer != IntPtr.Zero)
			Marshal.FreeHGlobal(p_pPointer);
	}
}
