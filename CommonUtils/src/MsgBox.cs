using System.Media;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Message boxes of the console: MessageBox.Show with the application's name as caption.
	/// </summary>
	public static class MsgBox
	{
		private static string Caption
		{
			get { return Application.ProductName; }
		}

		public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, Caption, buttons, icon);
		}

		public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(text, Caption, buttons, icon, defaultButton);
		}

		public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, Caption, buttons, icon);
		}

		/// <summary>
		/// Plays the system beep; callers pass int.MaxValue (the simple beep), any value gives it.
		/// </summary>
		public static void MessageBeep(int type)
		{
			SystemSounds.Beep.Play();
		}
	}
}
