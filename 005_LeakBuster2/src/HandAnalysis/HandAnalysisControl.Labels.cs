using System;
using System.Runtime.CompilerServices;

namespace HandAnalysis {
	internal partial class HandAnalysisControl {
		/// <summary>
		/// Gives the display label of a period type; 1 to 12 each have one, and any other value, 0
		/// included, gives an empty string.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		internal static String GetPeriodLabel(Int32 periodType) {
			if (periodType == 9) {
				return "Colliding Positions";
			} else if (periodType == 10) {
				return "Colliding Positions - Type 2";
			} else if (periodType == 11) {
				return "Colliding Positions - Type 3";
			} else if (periodType == 12) {
				return "Colliding Positions - Type 4";
			} else if (periodType == 1) {
				return "SB vs BB";
			} else if (periodType == 2) {
				return "SB as Raiser";
			} else if (periodType == 3) {
				return "BB as Raiser";
			} else if (periodType == 4) {
				return "BB as Steal or 3B";
			} else if (periodType == 5) {
				return "BB as Steal";
			} else if (periodType == 6) {
				return "BU as Raiser";
			} else if (periodType == 7) {
				return "SB as Steal";
			} else if (periodType == 8) {
				return "SB as Steal or 3B";
			} else {
				return "";
			}
		}
	}
}
