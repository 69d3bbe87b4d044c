/*
 * Declares User32 entry points to find a top-level window, send it a message, bring it to the
 * foreground, and read or write its placement, plus the plain structs those calls marshal. The
 * structs rely on C#'s default sequential layout, so their field order must match the native
 * layout.
 */
using System;
using System.Runtime.InteropServices;

namespace CalvaTro
{
	//
	// This class uses "System.Runtime.InteropServices" from the .NET Framework
	//
	internal class ApiUtils
	{
		/// <summary>
		/// Win32 returns IntPtr.Zero when no top-level window matches; passing null for either
		/// argument leaves that criterion unchecked.
		/// </summary>
		[DllImport("User32" , EntryPoint="FindWindow")]
		public static extern IntPtr FindWindow(string className , string windowName);

		//
		// This function send a message to a window on the operating-system.
		//
		[DllImport("User32" , EntryPoint="SendMessage")]
		public static extern IntPtr SendMessage(IntPtr hWnd , uint Msg , IntPtr wParam , IntPtr lParam);

		[DllImport("User32" , EntryPoint="SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);


		/// <summary>
		/// Win32 show-command values, usable in WINDOWPLACEMENT.showCmd.
		/// </summary>
		public const int SW_NORMAL = 1;
		public const int SW_RESTORE = 9;


		public struct POINTAPI
		{
			public int x;
			public int y;
		}

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}


		/// <summary>
		/// Fields mirror the native WINDOWPLACEMENT in order; Win32 expects length to hold the
		/// struct's byte size before either placement call.
		/// </summary>
		public struct WINDOWPLACEMENT
		{
			public int length;
			public int flags;
			public int showCmd;
			public POINTAPI ptMinPosition;
			public POINTAPI ptMaxPosition;
			public RECT rcNormalPosition;
		};


		[DllImport("User32" , EntryPoint="SetWindowPlacement")]
		public static extern bool SetWindowPlacement(IntPtr hWnd , [In] ref WINDOWPLACEMENT lpwndpl);


		[DllImport("User32" , EntryPoint="GetWindowPlacement")]
		public static extern bool GetWindowPlacement(IntPtr hWnd , [In] ref WINDOWPLACEMENT lpwndpl);
	}
}
