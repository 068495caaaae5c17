/*
 * Declares the Windows multimedia PlaySound function from winmm.dll.
 */
using System.Runtime.InteropServices;

namespace Multimedia
{
	internal class MediaPlayer
	{
		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		public static extern int PlaySound(string p0, int p1, int p2);
	}
}
