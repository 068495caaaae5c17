/*
 * Declares a native PlaySound entry point imported from Core.dll.
 */
using System.Runtime.InteropServices;

namespace Audio
{
	internal class SoundPlayer
	{
		[DllImport("Core.dll", CharSet = CharSet.Auto)]
		public static extern int PlaySound(string p0, int p1, int p2);
	}
}
