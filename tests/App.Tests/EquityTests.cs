using System;
using System.Collections.Generic;
using Xunit;
using Simulator;

namespace App.Tests
{
	public class EquityTests
	{
		const string Code = "#@#%!^!@5SJKDEDFVGFBVGBVGFC%$#@#$%#$0";

		[Fact]
		public void AcesAgainstKingsPreflop()
		{
			var t = DateTime.Now;
			List<double[]> r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*", "KK(100*" }, "");
			Console.WriteLine("{0} {1} {2} | {3} {4} {5} in {6}", r[0][0], r[0][1], r[0][2], r[1][0], r[1][1], r[1][2], DateTime.Now - t);
			t = DateTime.Now;
			r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AsAh(100*", "KsKh(100*" }, "");
			Console.WriteLine("{0} {1} {2} | {3} {4} {5} in {6}", r[0][0], r[0][1], r[0][2], r[1][0], r[1][1], r[1][2], DateTime.Now - t);
			t = DateTime.Now;
			r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AsAh(100*", "KsKh(100*" }, "2c");
			Console.WriteLine("{0} {1} {2} | {3} {4} {5} in {6}", r[0][0], r[0][1], r[0][2], r[1][0], r[1][1], r[1][2], DateTime.Now - t);
		}
	}
}
