using System.Collections.Generic;

namespace HandHistoryExport
{
	/// <summary>
	/// One hand to export: its hand-history text and the comments on its four streets (null where none).
	/// </summary>
	internal class HandRecord
	{
		internal string HandDescription;

		internal List<string> StreetComments;
	}
}
