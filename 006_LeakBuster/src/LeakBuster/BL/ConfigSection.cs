/*
 * Holds the settings and the latest evaluated state of one statistic: threshold numbers, range
 * tables, filter ids and advice keys, plus its current value, scores and leak flags. Most tunable
 * members come in pairs suffixed 1 and 2, and the unsuffixed selector properties return the 1
 * member when Is6Max is true and the 2 member otherwise. Advice text is stored as keys and passed
 * through SettingsLoader.GetTranslation on each read, so no translated text is cached here. The
 * constructor creates every list empty so loading code can add entries straight away.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LeakBuster.Localization;
namespace LeakBuster.BL
{
	public class ConfigSection
	{
		public string AdviceHighLeakInRangeNB;

		public string AdviceLowLeakInRangeNB;

		public double LBI;

		public double LBIH;

		public double LBIL;

		/// <summary>
		/// Suffix 1 serves Is6Max true and suffix 2 serves false; OptHigh and OptLow below make
		/// that choice.
		/// </summary>
		public double OptHigh1;

		public double OptLow1;

		public double OptHigh2;

		public double OptLow2;

		public double WrnHigh1;

		public double WrnLow1;

		public double WrnHigh2;

		public double WrnLow2;

		public double ScrHigh1;

		public double ScrLow1;

		public double ScrHigh2;

		public double ScrLow2;

		public double Multi1H;

		public double Multi1L;

		public double Multi2H;

		public double Multi2L;

		public string AdviceHighLink;

		public string AdviceHighNB;

		public string AdviceHighTitleNB;

		public string AdviceHighLinkNB;

		public string AdviceLowLink;

		public string AdviceLowNB;

		public string AdviceLowTitleNB;

		public string AdviceLowLinkNB;

		public int StatIndex;

		public List<int> FiltersHigh;

		public List<int> FiltersLow;

		public bool ShouldHide;

		/// <summary>
		/// These scalar lists and the double[] lists below form parallel 1/2 pairs, and Is6Max
		/// picks one member of each pair through a selector property.
		/// </summary>
		public List<double> IdealRangesValues1;

		public List<double> IdealRangesValues2;

		public List<double> Ranges1HValues;

		public List<double> Ranges1LValues;

		public List<double> Ranges2HValues;

		public List<double> Ranges2LValues;

		public List<double[]> IdealRanges1;

		public List<double[]> IdealRanges2;

		public List<double[]> Ranges1H;

		public List<double[]> Ranges1L;

		public List<double[]> Ranges2H;

		public List<double[]> Ranges2L;

		public bool ShowingAdviceLow;

		public bool ShowingAdviceHigh;

		public string StatName;

		public double CurrentValue;

		public double Score;

		public double LISScore;

		public bool IsLeak;

		public bool IsPotentialLeak;

		/// <summary>
		/// Setting this switches what all eight selector properties return at once; no data is
		/// copied, only which field gets read changes.
		/// </summary>
		public bool Is6Max;

		/// <summary>
		/// Key of the advice currently shown; CurrentAdvice and CurrentAdviceTitle translate the
		/// matching keys when read.
		/// </summary>
		public string CurrentAdviceNB;

		public string CurrentAdviceTitleNB;

		public string CurrentAdviceLink;

		public string AdviceHighLeakInRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The translation is fetched on every call, so reading this twice performs two
				// lookups.
				return SettingsLoader.GetTranslation(this.AdviceHighLeakInRangeNB);
			}
		}

		public string AdviceLowLeakInRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.AdviceLowLeakInRangeNB);
			}
		}

		public string AdviceHigh
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.AdviceHighNB);
			}
		}

		public string AdviceHighTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.AdviceHighTitleNB);
			}
		}

		public string AdviceLow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.AdviceLowNB);
			}
		}

		public string AdviceLowTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.AdviceLowTitleNB);
			}
		}

		public List<double[]> IdealRanges
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns the stored list itself rather than a copy, so adding to the result
				// changes IdealRanges1 or IdealRanges2 directly.
				return (!this.Is6Max) ? this.IdealRanges2 : this.IdealRanges1;
			}
		}

		public List<double[]> RangesH
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.Ranges2H : this.Ranges1H;
			}
		}

		public List<double[]> RangesL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.Ranges2L : this.Ranges1L;
			}
		}

		public List<double> IdealRangesValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.IdealRangesValues2 : this.IdealRangesValues1;
			}
		}

		public List<double> RangesHValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.Ranges2HValues : this.Ranges1HValues;
			}
		}

		public List<double> RangesLValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.Ranges2LValues : this.Ranges1LValues;
			}
		}

		public double OptHigh
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Example: with OptHigh1 at 0.3 and OptHigh2 at 0.25, this gives 0.3 while Is6Max
				// is true and 0.25 once it is false.
				return (!this.Is6Max) ? this.OptHigh2 : this.OptHigh1;
			}
		}

		public double OptLow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (!this.Is6Max) ? this.OptLow2 : this.OptLow1;
			}
		}

		public string CurrentAdvice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.CurrentAdviceNB);
			}
		}

		public string CurrentAdviceTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return SettingsLoader.GetTranslation(this.CurrentAdviceTitleNB);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigSection()
		{
			// Lists start empty and non-null, so the selectors return an empty list rather than
			// null until a field is reassigned.
			this.FiltersHigh = new List<int>();
			this.FiltersLow = new List<int>();
			this.IdealRangesValues1 = new List<double>();
			this.IdealRangesValues2 = new List<double>();
			this.Ranges1HValues = new List<double>();
			this.Ranges1LValues = new List<double>();
			this.Ranges2HValues = new List<double>();
			this.Ranges2LValues = new List<double>();
			this.IdealRanges1 = new List<double[]>();
			this.IdealRanges2 = new List<double[]>();
			this.Ranges1H = new List<double[]>();
			this.Ranges1L = new List<double[]>();
			this.Ranges2H = new List<double[]>();
			this.Ranges2L = new List<double[]>();
		}

	}
}
