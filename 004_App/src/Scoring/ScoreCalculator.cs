using System;
using System.Collections.Generic;

namespace Scoring
{
	/// <summary>
	/// One player's hand: the hands or ranges the player may hold, and the equity the last
	/// calculation gave it.
	/// </summary>
	internal class ScoreCalculator
	{
		/// <summary>
		/// Equity figures of the last calculation, in percent.
		/// </summary>
		internal class Metrics
		{
			internal double EquityPercent;
			internal double WinPercent;
			internal double TiePercent;
			internal double LosePercent;
		}

		/// <summary>Caption of the hand, e.g. "Player 1".</summary>
		internal string Title { get; set; }

		/// <summary>The player's name, as a hand history gives it.</summary>
		internal string Name;

		/// <summary>
		/// The parts of the range in the calculator's notation ("QQ+", "AKs", "AhKh", "22-55"), each
		/// optionally followed by its weight in percent as "(50*".
		/// </summary>
		internal List<string> Entries = new List<string>();

		/// <summary>Total equity in percent; -1 while none is computed.</summary>
		internal double Ratio = -1d;

		internal Metrics metrics = new Metrics();

		internal bool IsComplete;

		internal bool IsLocked;

		internal double Amount;

		/// <summary>
		/// The two cards ("AhKh") when the hand is one known hand, else null.
		/// </summary>
		internal string Notation
		{
			get
			{
				if (this.Entries.Count != 1)
				{
					return null;
				}
				string e = this.Entries[0].Trim();
				if (e.Length != 4 || "23456789TJQKA".IndexOf(char.ToUpper(e[0])) < 0 || "cdhs".IndexOf(char.ToLower(e[1])) < 0
					|| "23456789TJQKA".IndexOf(char.ToUpper(e[2])) < 0 || "cdhs".IndexOf(char.ToLower(e[3])) < 0)
				{
					return null;
				}
				return char.ToUpper(e[0]).ToString() + char.ToLower(e[1]) + char.ToUpper(e[2]) + char.ToLower(e[3]);
			}
		}

		/// <summary>
		/// The range as text.
		/// </summary>
		/// <param name="forCalculation">true for the calculator's form, where every part is closed by its
		/// weight ("QQ+(100*AKs(100*"); false for a list separated by commas</param>
		/// <param name="withWeights">keeps the weights the parts carry; without them every part counts fully</param>
		internal string BuildEntryString(bool forCalculation, bool withWeights)
		{
			List<string> parts = new List<string>();
			foreach (string entry in this.Entries)
			{
				string part = entry.Trim();
				int weight = part.IndexOf('(');
				if (weight >= 0 && !withWeights)
				{
					part = part.Substring(0, weight);
				}
				if (forCalculation && part.IndexOf('(') < 0)
				{
					part += "(100*";
				}
				parts.Add(part);
			}
			return string.Join(forCalculation ? "" : ",", parts);
		}

		/// <summary>
		/// The name shown for the player in a hand history's report.
		/// </summary>
		internal string GetDisplayName(object history)
		{
			return string.IsNullOrEmpty(this.Name) ? this.Title : this.Name;
		}
	}
}
