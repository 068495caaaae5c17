/*
 * Declares gdi32 imports for creating a memory device context and a compatible bitmap, selecting
 * the bitmap into that context, copying pixels with BitBlt, and deleting both objects.
 */
using System.Runtime.InteropServices;

namespace Graphics2
{
	internal class GdiNative
	{
		/// <summary>
		/// Raster-operation code for BitBlt that copies the source pixels directly to the
		/// destination.
		/// </summary>
		public const int SrcCopy = 13369376;

		[DllImport("gdi32.dll")]
		public static extern nint DeleteDC(nint p0);

		[DllImport("gdi32.dll")]
		public static extern nint DeleteObject(nint p0);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(nint p0, int p1, int p2, int p3, int p4, nint p5, int p6, int p7, int p8);

		[DllImport("gdi32.dll")]
		public static extern nint CreateCompatibleBitmap(nint p0, int p1, int p2);

		[DllImport("gdi32.dll")]
		public static extern nint CreateCompatibleDC(nint p0);

		[DllImport("gdi32.dll")]
		public static extern nint SelectObject(nint p0, nint p1);
	}
}
