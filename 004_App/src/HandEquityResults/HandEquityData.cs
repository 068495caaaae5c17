/*
 * Value struct carrying summary statistics for an equity result: average, range, spread, bounds,
 * weight, total and a validity flag.
 */
namespace HandEquityResults
{
	using System.Windows.Forms;
	
	internal struct HandEquityData
	{
		public float Average;
		
		public float Minimum;
		
		public float Maximum;
		
		public float Variance;
		
		public float StandardDeviation;
		
		public string Label;
		
		public float Weight;
		
		public float LowerBound;
		
		public float UpperBound;
		
		public float Total;
		
		public bool IsValid;
	}
}
