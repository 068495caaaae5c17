using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace App.StringTables {
	internal partial class StringTableBuilder {

		/// <summary>
		/// These six values are static, so every builder instance shares them.
		/// </summary>
		public static float Alpha, Beta, Gamma, Delta, Epsilon, Zeta;
		/// <summary>
		/// Static, so the count spans all instances.
		/// </summary>
		static int InstanceCounter;
		int sampleCount;
		List<List<int>> groupedIndices, rowIndices;
		List<List<string>> stringGroups;
		internal List<string> Names;
		internal string Title;
		internal static bool IsEnabled;
		bool isReady, isDirty;
		Hashtable entryTable, lookupTable;
		Random random;

		/// <summary>
		/// NoInlining keeps this method a separate call, even though its body is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void Initialize(string e) { }
	}
}
