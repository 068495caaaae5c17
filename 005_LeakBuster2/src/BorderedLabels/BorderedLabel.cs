/*
 * A Label that, when ShowBorder is set, outlines itself in black before its normal painting.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace BorderedLabels
{
	internal class BorderedLabel : Label
	{
		public bool ShowBorder;


		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
			if (ShowBorder)
			{
				Pen h = new Pen(Brushes.Black);
				e.Graphics.DrawRectangle(h, 0, 0, base.Width - 3, base.Height - 3);
			}
			// Base painting runs after the border, so the text draws over it.
			base.OnPaint(e);
		}
	}
}
