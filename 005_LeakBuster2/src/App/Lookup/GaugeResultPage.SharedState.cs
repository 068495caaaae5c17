/*
 * Builds the static members that every GaugeResultPage instance shares: a localized name list, one
 * filter form, a flag set and display options, all created once before the type is first used.
 */
using FilterForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using StepFlags;

namespace App.Lookup
{
	internal partial class GaugeResultPage : UserControl
	{
		static GaugeResultPage()
		{
			// Eight localized strings, looked up in this fixed order.
			FreeStatNames = new List<string>(new string[]
			{
				LocalText.StringTable.Get(739672),
				LocalText.StringTable.Get(739686),
				LocalText.StringTable.Get(739698),
				LocalText.StringTable.Get(739730),
				LocalText.StringTable.Get(739744),
				LocalText.StringTable.Get(739780),
				LocalText.StringTable.Get(739816),
				LocalText.StringTable.Get(739852)
			});
			// Static, so every page reads and changes this one form.
			State = new FilterForm();
			Flags = new FlagSet(true);
			Navigator = new FilterDialogs.DisplayOptions(true, true, true);
		}
	}
}
