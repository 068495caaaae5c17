/*
 * The static constructor sets the shared CurrentPromotion display options once, with all three
 * flags true, before the class is first used.
 */
using System.Data.Common;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

namespace HandAnalysis
{
	internal partial class HandAnalysisControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static HandAnalysisControl()
		{
			CurrentPromotion = new FilterDialogs.DisplayOptions(true, true, true);
		}
	}
}
