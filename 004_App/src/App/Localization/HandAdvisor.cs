/*
 * Holds one part of a partial class's state: static tuning factors and an enable flag shared by
 * every instance, plus per-instance nested index and label lists, two hashtables, a random source
 * and a preflop deal count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace App.Localization
{
	internal partial class HandAdvisor
	{
		internal List<string> ItemNames;

		/// <summary>
		/// Static, so a single value is shared by all HandAdvisor instances.
		/// </summary>
		public static float OpponentResultFactor;

		public static float DampingFactor;

		public static float GravityScale;

		public static float MoveSpeed;

		public static float TurnRate;

		public static float WinConfidenceFactor;

		private int RetryCount;

		/// <summary>
		/// Each inner list is one group of integer indices.
		/// </summary>
		private List<List<int>> ChunkIndices;

		private List<List<int>> GroupIndices;

		private List<List<string>> RowLabels;

		internal string Title;

		internal static bool IsEnabled;

		private bool IsReady;

		private bool IsDirty;

		private Hashtable SettingsTable;

		private Hashtable LookupTable;

		private Random RandomSource;

		// Deals per preflop equity estimate (the PathScorer copy passes 10000 at the same call).
		private static int SpawnCount = 10000;

		/// <summary>
		/// NoInlining makes the JIT keep each call to this method as a real call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyChange(string e)
		{
		}
	}
}
