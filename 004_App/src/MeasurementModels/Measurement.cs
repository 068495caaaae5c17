/*
 * Holds one marker value whose amount falls back to a supplied default until it is set, along with
 * its source calculator and level. Setting Kind also fills Label from a string table entry chosen
 * for that marker.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.ServiceModel;
using Bootstrap;
using SwhgXoAbe4fFDBcub5V;
using System.Runtime.CompilerServices;

namespace MeasurementModels
{
	internal partial class Measurement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Measurement(int level)
		{
			// -1.0 marks the amount as never set, so Amount reports Fallback instead; this
			// constructor leaves Fallback at 0, so Amount reads 0 until it is assigned.
			this.amount = -1.0;
			this.Level = level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Measurement(Scoring.ScoreCalculator source, double fallback)
		{
			// Same sentinel: with fallback 2.5, Amount returns 2.5 until a value is assigned.
			this.amount = -1.0;
			this.Source = source;
			this.Fallback = fallback;
		}

		internal double Amount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Exact comparison with the sentinel, so assigning -1.0 through the setter makes
				// the getter return Fallback again rather than -1.0.
				bool notSet = this.amount == -1.0;
				double result;
				if (notSet)
				{
					result = this.Fallback;
				}
				else
				{
					result = this.amount;
				}
				return result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.amount = value;
			}
		}

		internal Measurement.MarkerKind Kind
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.kind;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Label is rewritten on every assignment, and a kind without a case gets an empty
				// label, which clears any earlier text.
				this.kind = value;
				MarkerKind currentKind = this.kind;
				switch (currentKind)
				{
				case MarkerKind.Ante:
					this.Label = StringTable.YRbBRh3si7(264038);
					break;
				case MarkerKind.SmallBlind:
					this.Label = StringTable.YRbBRh3si7(264046);
					break;
				case MarkerKind.BigBlind:
					this.Label = StringTable.YRbBRh3si7(264054);
					break;
				case MarkerKind.Fold:
					this.Label = StringTable.YRbBRh3si7(264068);
					break;
				case MarkerKind.Check:
					this.Label = StringTable.YRbBRh3si7(264084);
					break;
				case MarkerKind.Call:
					this.Label = StringTable.YRbBRh3si7(264098);
					break;
				case MarkerKind.Bet:
					this.Label = StringTable.YRbBRh3si7(264120);
					break;
				case MarkerKind.Raise:
					this.Label = StringTable.YRbBRh3si7(264132);
					break;
				default:
					this.Label = "";
					break;
				}
			}
		}

		private Measurement.MarkerKind kind;

		internal string Label;

		internal double Fallback;

		private double amount;

		internal Scoring.ScoreCalculator Source;

		internal int Level;
	}
}
