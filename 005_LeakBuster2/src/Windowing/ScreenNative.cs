/*
 * Declares user32 imports for getting the desktop window handle, getting and releasing device
 * contexts, and reading system metrics such as screen dimensions.
 */
using System.Runtime.InteropServices;

namespace Windowing
{
	internal class ScreenNative
	{
		public const int Disabled = 0;

		public const int Enabled = 1;

		[DllImport("user32.dll")]
		public static extern nint GetDesktopWindow();

		[DllImport("user32.dll")]
		public static extern nint GetDC(nint p0);

		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int p0);

		[DllImport("user32.dll")]
		public static extern nint GetWindowDC(int p0);

		[DllImport("user32.dll")]
		public static extern nint ReleaseDC(nint p0, nint p1);
	}
}
